/*
 * Groups the segments that form one path piece with its external activators and deactivators. The
 * constructor activates every segment's game object and turns null arrays into empty ones. Start,
 * End and FirstSegment read the first and last array entries, so the array order must follow the
 * path.
 */
using System.Linq;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Paths.Activators.External;
using H.Games.DuneRacer.Paths.Segments;
using UnityEngine;

namespace H.Games.DuneRacer.Paths.Parts
{
    public class Part
    {
        private readonly Segment[] segments;
        private readonly ExternalActivator[] activators;
        private readonly ExternalDeactivator[] deactivators;
        
        public Part(Segment[] segments, ExternalActivator[] activators = null, ExternalDeactivator[] deactivators = null)
        {
            this.segments = segments;
            foreach (Segment segment in segments)
            {
                segment.gameObject.SetActive(true);
            }
            this.activators = activators ?? new ExternalActivator[0];
            this.deactivators = deactivators ?? new ExternalDeactivator[0];
        }
        
        public Segment[] Segments => segments;

        public ExternalActivator[] Activators => activators;
        public ExternalDeactivator[] Deactivators => deactivators;

        public Vector3 Start => segments.First().Start;

        public Vector3 End => segments.Last().End;
        
        public Segment FirstSegment => segments.First();

        // Take subpart with x value range in parameter as an input and return the lowest segment in it
        public Segment GetLowestSegment(FloatRange xRange)
        {
            Segment result = null;
            foreach (Segment segment in segments)
            {
                // A segment counts when its x span touches the range, boundaries included. For a
                // range of [10,20], a segment from 20 to 30 is kept and one from 21 to 30 is
                // skipped. Among the kept segments, the lowest RealPosition.y wins, and null is
                // returned when none overlap.
                if (segment.Start.x > xRange.Max) continue;
                if (segment.End.x < xRange.Min) continue;
                if (result == null || segment.RealPosition.y < result.RealPosition.y)
                    result = segment;
            }
            return result;
        }
    }
}
