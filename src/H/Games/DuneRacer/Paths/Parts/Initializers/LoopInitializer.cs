/*
 * Builds a loop part from six segments: an entry line, four quarter curves around a circle and an
 * exit line. The circle's bottom point is secondLineStart, and its centre is Radius above that
 * point. The entering quarter begins JoinLength before the bottom, and the leaving quarter ends
 * JoinLength after it. The two paths overlap in x, so the leaving side is pushed back in depth and
 * placed on a different layer. An external activator and deactivator are also fetched from their
 * pools and placed with the part.
 */
using H.Games.DuneRacer.Gameplay.Currencies;
using H.Games.DuneRacer.Paths.Activators.External;
using H.Games.DuneRacer.Paths.Data.Parts;
using H.Games.DuneRacer.Paths.Data.Segments;
using H.Games.DuneRacer.Paths.Segments;
using H.Games.DuneRacer.Paths.Segments.Converters;
using H.Games.DuneRacer.Paths.Segments.Initializers;
using H.Games.DuneRacer.Utilities;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    public class LoopInitializer : BasePartInitializer<LoopData>
    {
        private readonly SegmentInitializer segmentInitializer;
        private readonly LineDataConverter lineDataConverter;
        private readonly CurveDataConverter curveDataConverter;
        private readonly ExternalActivatorPool externalActivatorPool;
        private readonly ExternalDeactivatorPool externalDeactivatorPool;
        

        public LoopInitializer(SoftCurrencyProvider softCurrencyProvider, SegmentInitializer segmentInitializer, LineDataConverter lineDataConverter,
            CurveDataConverter curveDataConverter, 
            ExternalActivatorPool externalActivatorPool, ExternalDeactivatorPool externalDeactivatorPool) : base(softCurrencyProvider)
        {
            this.segmentInitializer = segmentInitializer;
            this.lineDataConverter = lineDataConverter;
            this.curveDataConverter = curveDataConverter;
            this.externalActivatorPool = externalActivatorPool;
            this.externalDeactivatorPool = externalDeactivatorPool;
        }

        protected override Part CreateInternal(Vector3 start, LoopData data)
        {
            // Worked example: start (0,0), StartLength 10, JoinLength 5 and Radius 4 give
            // firstLineStart (10,0), secondLineStart (15,0), topOfCircle (15,8), rightCurveEnd
            // (19,4), leftCurveEnd (11,4) and joinEnd (20,0).
            Vector3 firstLineStart = start + Vector3.right * data.StartLength;
            Vector3 secondLineStart = firstLineStart + Vector3.right * data.JoinLength;
            Vector3 topOfCircle = secondLineStart + Vector3.up * data.Radius * 2;
            Vector3 rightCurveEnd = secondLineStart + Vector3.right * data.Radius + Vector3.up * data.Radius;
            Vector3 leftCurveEnd = secondLineStart + Vector3.left * data.Radius + Vector3.up * data.Radius;
            Vector3 joinEnd = firstLineStart + Vector3.right * data.JoinLength * 2;

            CurveData firstCurveData = new CurveData
            {
                End = rightCurveEnd,
                StartAngle = 0,
                EndAngle = 90,
                Stiffness = data.Stiffness
            };
            
            CurveData secondCurveData = new CurveData
            {
                End = topOfCircle,
                StartAngle = 90,
                EndAngle = 180,
                Stiffness = data.Stiffness
            };
            
            CurveData thirdCurveData = new CurveData
            {
                End = leftCurveEnd,
                StartAngle = 180,
                EndAngle = 270,
                Stiffness = data.Stiffness
            };
            
            // Closes the circle by turning from 270 back to 0, which brings the path level again
            // at joinEnd.
            CurveData fourthCurveData = new CurveData
            {
                End = joinEnd,
                StartAngle = 270,
                EndAngle = 0,
                Stiffness = data.Stiffness
            };
            
            // Each quarter starts at the end point of the previous one: firstLineStart,
            // rightCurveEnd, topOfCircle, then leftCurveEnd.
            Segment firstSegment = segmentInitializer.Init(curveDataConverter.Convert(firstLineStart, firstCurveData));
            Segment secondSegment = segmentInitializer.Init(curveDataConverter.Convert(rightCurveEnd, secondCurveData));
            Segment thirdSegment = segmentInitializer.Init(curveDataConverter.Convert(topOfCircle, thirdCurveData));
            Segment fourthSegment = segmentInitializer.Init(curveDataConverter.Convert(leftCurveEnd, fourthCurveData));
            
            LineData firstLineData = new LineData
            {
                Length = data.StartLength
            };
            
            LineData secondLineData = new LineData
            {
                Length = data.EndLength
            };
            
            // The entry line of StartLength starts at start and reaches firstLineStart, where the
            // first quarter begins. The exit line starts at joinEnd, where the last quarter ends.
            Segment fifthSegment = segmentInitializer.Init(lineDataConverter.Convert(start, firstLineData));
            Segment sixthSegment = segmentInitializer.Init(lineDataConverter.Convert(joinEnd, secondLineData));

            fourthSegment.transform.position += new Vector3(0, 0, -2.0f);
            sixthSegment.transform.position += new Vector3(0, 0, -2.0f);
            // Only the four curves are marked not grounded. The two lines keep whatever Grounded
            // value the segment initializer gave them.
            firstSegment.Grounded = false;
            secondSegment.Grounded = false;
            thirdSegment.Grounded = false;
            fourthSegment.Grounded = false;
            
            // Puts the ascending quarter on the behind layer and the descending quarter on the
            // before layer, to match their split in depth.
            firstSegment.gameObject.layer = LayersManager.PathBehind;
            fourthSegment.gameObject.layer = LayersManager.PathBefore;

            ExternalActivator externalActivator = externalActivatorPool.FetchNext();
            // The activator sits midway between the right point and the top, on the chord of the
            // second quarter.
            externalActivator.transform.position = (rightCurveEnd + topOfCircle) / 2;

            ExternalDeactivator externalDeactivator = externalDeactivatorPool.FetchNext();
            // Raising the deactivator by half its height puts its bottom at the loop's start
            // height.
            externalDeactivator.transform.position = start + Vector3.up * externalDeactivator.Height / 2;
            
            // Segments are listed in travel order rather than creation order. This makes
            // Part.Start the loop's start and Part.End the exit line's end.
            return new Part(new []{fifthSegment, firstSegment, secondSegment, thirdSegment, fourthSegment, sixthSegment}, new []{externalActivator}, new []{externalDeactivator});
        }
    }
}
