/*
 * Builds a hill part as a chain of curved segments, one per slope in the data, each starting where
 * the previous one ended.
 */
using H.Games.DuneRacer.Gameplay.Currencies;
using H.Games.DuneRacer.Paths.Data.Parts;
using H.Games.DuneRacer.Paths.Data.Segments;
using H.Games.DuneRacer.Paths.Segments;
using H.Games.DuneRacer.Paths.Segments.Converters;
using H.Games.DuneRacer.Paths.Segments.Initializers;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts.Initializers
{
    public class HillInitializer : BasePartInitializer<HillData>
    {
        private readonly SegmentInitializer segmentInitializer;
        private readonly CurveDataConverter curveDataConverter;

        public HillInitializer(SoftCurrencyProvider softCurrencyProvider, SegmentInitializer segmentInitializer, 
            CurveDataConverter curveDataConverter) : base(softCurrencyProvider)
        {
            this.segmentInitializer = segmentInitializer;
            this.curveDataConverter = curveDataConverter;
        }

        protected override Part CreateInternal(Vector3 start, HillData data)
        {
            Segment[] segments = new Segment[data.Slopes.Length];
            for (int i = 0; i < data.Slopes.Length; i++)
            {
                SlopeData slopeData = data.Slopes[i];
                // Each slope ends Length to the right of its start and Height above it. For
                // example, from (0,0,0) with Length 10 and Height 3, the slope ends at (10,3,0).
                // Both end angles are 0, so neighbouring slopes meet level.
                Vector3 end = start + Vector3.right * slopeData.Length + Vector3.up * slopeData.Height;
                CurveData curveData = new CurveData
                {
                    End = end,
                    StartAngle = 0,
                    EndAngle = 0,
                    Stiffness = slopeData.Stiffness
                };
                segments[i] = segmentInitializer.Init(curveDataConverter.Convert(start, curveData));
                // The next slope starts at this end, which keeps the segments joined. An empty
                // Slopes array yields a Part with no segments.
                start = end;
            }

            return new Part(segments);
        }
    }
}
