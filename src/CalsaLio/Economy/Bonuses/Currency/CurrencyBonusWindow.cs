/*
 * Plays the full-screen reward animation for a collected currency bonus. Build must run before the
 * window is shown, since it stores the sprite and visuals config and resets the view to invisible
 * with the amount text. On show, a coroutine fades the window in, pops in the amount and icon,
 * fires a random number of explosions that scatter copies of the currency sprite, and fades out.
 * Events mark the start, each explosion and the end, so a mediator can add sound and close the
 * window. Tweens and waits use unscaled time, so they run regardless of Time.timeScale.
 */
using System.Collections;
using DG.Tweening;
using CalsaLio.Utils.Extensions;
using CalsaLio.Windows;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Economy.Bonuses.Currency
{
	public class CurrencyBonusWindow : Window
	{
		public event UnityAction OnFinishAnimation;
		public event UnityAction OnStartAnimation;

		public event UnityAction OnExplode;


		private Sprite currencySprite;
		private CurrencyBonusVisualsConfig animationParameters;

		private RectTransform windowTransform;


		[Header("Info fields")]
		[SerializeField]
		private Graphic[] infoGraphics;
		[SerializeField]
		private Image infoIcon;
		[SerializeField]
		private Text amountField;


		[Header("Explosion")]
		[SerializeField]
		private GameObject explosionEffectPrefab;
		[SerializeField]
		private Image explosionObjectPrefab;

		/// <summary>
		/// Caches the RectTransform that serves as parent and size bounds for the spawned explosion
		/// parts.
		/// </summary>
		protected override void Awake()
		{
			windowTransform = GetComponent<RectTransform>();
		}

		public void Build(int amount, Sprite currencySprite, CurrencyBonusVisualsConfig animationParameters)
		{
			this.currencySprite = currencySprite;
			this.animationParameters = animationParameters;

			SetViewToStartingState(amount);
		}

		/// <summary>
		/// No built-in show animation; the coroutine started in OnShow does its own fading.
		/// </summary>
		protected override IWindowAnimation GetAnimation()
		{
			return new EmptyWindowAnimation();
		}

		protected override void OnShow()
		{
			StartCoroutine(Animate());
		}

		private void SetViewToStartingState(int amount)
		{
			CanvasGroup.alpha = 0;
			infoIcon.transform.localScale = Vector3.zero;

			// Formatting an int with {0:0} only adds the plus sign, so 120 becomes +120.
			amountField.text = string.Format("+{0:0}", amount);
			amountField.transform.localScale = Vector3.zero;
		}

		/// <summary>
		/// Steps run in order: fade in, text pop-in, explosions, fade out. AnimateText returns
		/// after the scale-in only, so explosions start while the delayed info fade-outs are still
		/// pending.
		/// </summary>
		private IEnumerator Animate()
		{
			yield return AnimateFade(1);
			OnStartAnimation.Dispatch();

			yield return AnimateText();
			yield return AnimateExplosion();

			yield return AnimateFade(0);
			OnFinishAnimation.Dispatch();
		}

		private IEnumerator AnimateFade(float fadeValue)
		{
			CanvasGroup.DOFade(fadeValue, animationParameters.fadeTime).SetUpdate(true);
			yield return new WaitForSecondsRealtime(animationParameters.fadeTime);
		}

		private IEnumerator AnimateText()
		{
			Sequence sequence = DOTween.Sequence();

			sequence.Append(amountField.transform.DOScale(Vector3.one, animationParameters.infoFadeInDuration).SetEase(Ease.OutBack));
			sequence.Join(infoIcon.transform.DOScale(Vector3.one, animationParameters.infoFadeInDuration).SetEase(Ease.OutBack));

			// Needs at least one info graphic; the fades begin after the scale-in, each delayed by
			// infoShowDuration.
			sequence.Append(infoGraphics[0].DOFade(0, animationParameters.fadeTime).SetDelay(animationParameters.infoShowDuration));
			foreach (Graphic infoGraphic in infoGraphics)
			{
				sequence.Join(infoGraphic.DOFade(0, animationParameters.fadeTime).SetDelay(animationParameters.infoShowDuration));
			}

			sequence.SetUpdate(true);
			sequence.Play();

			yield return new WaitForSecondsRealtime(animationParameters.infoFadeInDuration);
		}

		private IEnumerator AnimateExplosion()
		{
			// The count is drawn once; if the draw is 0 or less, no explosion plays and the
			// animation goes straight to fade-out.
			int explosionsLeft = animationParameters.explosionsCount.GetRandom();

			while (explosionsLeft > 0)
			{
				OnExplode.Dispatch();
				MakeSingleExplosion();

				explosionsLeft--;

				// The delay is drawn anew after every explosion, including the last, so fade-out
				// waits one extra delay.
				yield return new WaitForSecondsRealtime(animationParameters.delaysBetweenExplosions.GetRandom());
			}
		}

		private void MakeSingleExplosion()
		{
			float radius = animationParameters.explosionsRadius.GetRandom();

			int objectsToSpawn = animationParameters.objectsPerExplosion.GetRandom();

			Vector3 spawnPoint = GetExplosionCenter();

			SpawnExplosionEffect(spawnPoint);

			for (int i = 0; i < objectsToSpawn; i++)
			{
				GameObject explosionObject = SpawnExplosionObject(spawnPoint);

				AnimateExplosionObject(explosionObject, radius);
			}
		}

		/// <summary>
		/// Centers fall inside the middle half of the window: an 800x600 rect gives x in -200..200
		/// and y in -150..150 around the window's pivot.
		/// </summary>
		private Vector3 GetExplosionCenter()
		{
			float xBound = windowTransform.rect.width / 4;
			float yBound = windowTransform.rect.height / 4;

			return new Vector3(Random.Range(-xBound, xBound), Random.Range(-yBound, yBound));
		}

		private void SpawnExplosionEffect(Vector3 spawnPoint)
		{
			GameObject explosionEffect = Instantiate(explosionEffectPrefab, windowTransform);

			RectTransform effectRectTransform = explosionEffect.GetComponent<RectTransform>();
			effectRectTransform.localPosition = spawnPoint;
		}

		private GameObject SpawnExplosionObject(Vector3 spawnPoint)
		{
			Image explosionObject = Instantiate(explosionObjectPrefab, windowTransform);
			explosionObject.sprite = currencySprite;

			RectTransform objectRectTransform = explosionObject.GetComponent<RectTransform>();
			objectRectTransform.localPosition = spawnPoint;

			return explosionObject.gameObject;
		}

		private void AnimateExplosionObject(GameObject explosionObject, float radius)
		{
			// Each coin gets its own random offset within this explosion's radius and its own
			// duration.
			Vector3 moveDirection = GetPointInCircle(radius);
			float duration = animationParameters.explosionDuration.GetRandom();

			Sequence sequence = DOTween.Sequence();

			// The coin moves for 20% of the duration, then waits the full duration before a fade
			// taking 10%; a 1 s duration gives a 0.2 s move, a 1 s hold and a 0.1 s fade.
			sequence.Append(explosionObject.GetComponent<RectTransform>().DOBlendableLocalMoveBy(moveDirection, duration * 0.2f));
			sequence.Append(explosionObject.GetComponent<Image>().DOFade(0, duration * 0.1f).SetDelay(duration));

			sequence.SetUpdate(true);
		}

		private Vector3 GetPointInCircle(float radius)
		{
			// Angle and length are both uniform, so points cluster toward the center rather than
			// spreading evenly over the disc.
			float angle = Mathf.Deg2Rad * Random.Range(0f, 360f);
			float length = Random.Range(0f, radius);
			float x = length * Mathf.Cos(angle);
			float y = length * Mathf.Sin(angle);

			return new Vector3(x, y);
		}
	}
}
