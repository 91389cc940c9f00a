/*
 * Pooled path piece that draws a sampled curve with its LineRenderer and collides through its
 * EdgeCollider2D. Init loads both point sets and resets per-use state; Start and End are the first
 * and last collider points. CalculateY answers height queries by walking the line positions from a
 * remembered index. The decorator methods place optional end pieces along the line's first or last
 * step.
 */
using System.Linq;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Segments
{
	[RequireComponent(typeof(LineRenderer))]
	[RequireComponent(typeof(EdgeCollider2D))]
	public class Segment : MonoBehaviour
	{
		[SerializeField] private GameObject startDecorator;
		[SerializeField] private GameObject endDecorator;

		private LineRenderer lineRenderer;
		private EdgeCollider2D edgeCollider;

		private bool hasStartDecorator;
		private bool hasEndDecorator;
		public bool Grounded = true;

		/// <summary>
		/// Cursor for CalculateY; it never drops below 1, so prevIndex - 1 is never negative.
		/// </summary>
		private int prevIndex = 1;

		public Vector3 Start => edgeCollider.points.First();
		public Vector3 End => edgeCollider.points.Last();
		public Vector3 RealPosition => (Start + End) / 2;
		public LineRenderer LineRenderer => lineRenderer;

		public bool HasStartDecorator() => hasStartDecorator;

		public bool HasEndDecorator() => hasEndDecorator;

		private void Awake()
		{
			// Both components are cached here, so Init, Translate and the other accessors rely on
			// Awake having run.
			lineRenderer = GetComponent<LineRenderer>();
			edgeCollider = GetComponent<EdgeCollider2D>();
		}

		public void Init(Vector3[] linePoints, Vector2[] edgePoints)
		{
			lineRenderer.positionCount = linePoints.Length;
			lineRenderer.SetPositions(linePoints);
			edgeCollider.points = edgePoints;
			// Decorators are hidden on every reuse until InitStartDecorator or InitEndDecorator
			// shows them again.
			if (startDecorator != null) startDecorator.SetActive(false);
			if (endDecorator != null) endDecorator.SetActive(false);
			prevIndex = 1;
			hasStartDecorator = false;
			hasEndDecorator = false;
		}

		public void Translate(Vector3 translation)
		{
			for (var i = 0; i < lineRenderer.positionCount; ++i)
			{
				lineRenderer.SetPosition(i, lineRenderer.GetPosition(i) + translation);
			}
			// EdgeCollider2D.points returns a copy, so the shifted array has to be assigned back.
			edgeCollider.points = edgeCollider.points.Select(q => q + (Vector2)translation).ToArray();
		}

		/// <summary>
		/// Returns the mean height of the two positions around x rather than interpolating, and
		/// assumes positions increase in x. Positions (0,0), (2,2), (4,2) with x = 1 give 1.
		/// </summary>
		public float CalculateY(float x)
		{
			if (x <= Start.x)
			{
				return Start.y;
			}

			if (x >= End.x)
			{
				return End.y;
			}

			// Step forward while x lies past the next position; running off the end falls back to
			// End.y.
			var next = lineRenderer.GetPosition(prevIndex);
			while (x > next.x)
			{
				if (prevIndex >= lineRenderer.positionCount - 1)
				{
					return End.y;
				}

				prevIndex++;
				next = lineRenderer.GetPosition(prevIndex);
			}

			// Step back while x lies before the current position, so queries that move left also
			// work.
			var current = lineRenderer.GetPosition(prevIndex - 1);
			while (x < current.x)
			{
				if (prevIndex <= 1)
				{
					return Start.y;
				}

				prevIndex--;
				current = lineRenderer.GetPosition(prevIndex - 1);
			}

			next = lineRenderer.GetPosition(prevIndex);
			return (next.y + current.y) / 2;
		}

		public void InitStartDecorator()
		{
			hasStartDecorator = true;
			if (startDecorator != null)
			{
				startDecorator.transform.position = Start;
				// The direction runs from the second position to the first, pointing away from the
				// line, and the radians from Atan2 are converted to degrees.
				startDecorator.transform.rotation = Quaternion.Euler(0, 0, GetStartAngle() * Mathf.Rad2Deg);
				startDecorator.SetActive(true);
			}
		}

		private float GetStartAngle()
		{
			var next = lineRenderer.GetPosition(0);
			var current = lineRenderer.GetPosition(1);
			var direction = next - current;
			return Mathf.Atan2(direction.y, direction.x);
		}

		public void InitEndDecorator()
		{
			hasEndDecorator = true;
			if (endDecorator != null)
			{
				endDecorator.transform.position = End;
				endDecorator.transform.rotation = Quaternion.Euler(0, 0, GetEndAngle() * Mathf.Rad2Deg);
				endDecorator.SetActive(true);
			}
		}

		private float GetEndAngle()
		{
			var next = lineRenderer.GetPosition(lineRenderer.positionCount - 1);
			var current = lineRenderer.GetPosition(lineRenderer.positionCount - 2);
			var direction = next - current;
			return Mathf.Atan2(direction.y, direction.x);
		}

		public Vector2[] GetColliderPoints()
		{
			return edgeCollider.points;
		}

		public void SetMaterial(Material material)
		{
			lineRenderer.material = material;
		}

		public void SetColor(Color color)
		{
			lineRenderer.startColor = color;
			lineRenderer.endColor = color;
		}

		public void SetColor(Color startColor, Color endColor)
		{
			lineRenderer.startColor = startColor;
			lineRenderer.endColor = endColor;
		}

		public void SetEnding(Sprite ending)
		{
			TrySetDecoratorSprite(startDecorator, ending);
			TrySetDecoratorSprite(endDecorator, ending);
		}

		public void SetEnding(Sprite startEnding, Sprite endEnding)
		{
			TrySetDecoratorSprite(startDecorator, startEnding);
			TrySetDecoratorSprite(endDecorator, endEnding);
		}

		/// <summary>
		/// A non-null decorator must carry a SpriteRenderer, or this assignment throws.
		/// </summary>
		private void TrySetDecoratorSprite(GameObject decorator, Sprite sprite)
		{
			if (decorator != null)
			{
				decorator.GetComponent<SpriteRenderer>().sprite = sprite;
			}
		}
	}
}
