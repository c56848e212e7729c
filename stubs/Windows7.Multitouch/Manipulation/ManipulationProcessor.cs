// Replacement for the Windows7.Multitouch library's manipulation processor: turns the moves of
// several contacts into combined translate, rotate and scale deltas.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Windows7.Multitouch.Manipulation
{
    public class ManipulationProcessor
    {
        private readonly ProcessorManipulations _manipulations;
        /// <summary>
        /// Each held contact's last position, by its id.
        /// </summary>
        private readonly Dictionary<uint, PointF> _contacts = new Dictionary<uint, PointF>();

        public ManipulationProcessor(ProcessorManipulations manipulations)
        {
            _manipulations = manipulations;
        }

        /// <summary>
        /// A contact not farther than this from the contacts' centre, before or after a move,
        /// counts towards neither rotation nor scale, as its angle is not stable there.
        /// </summary>
        public float PivotRadius { get; set; }

        /// <summary>
        /// Raised once for each move of a held contact.
        /// </summary>
        public event EventHandler<ManipulationDeltaEventArgs> ManipulationDelta;

        public void ProcessDown(uint id, PointF position)
        {
            _contacts[id] = position;
        }

        public void ProcessUp(uint id, PointF position)
        {
            // This stub ignores the position, so a move to the lift point is never reported. The
            // library instead passes the lift position on to the Windows manipulation processor.
            _contacts.Remove(id);
        }

        public void ProcessMove(uint id, PointF position)
        {
            if (!_contacts.ContainsKey(id))
                return;
            PointF[] before = new PointF[_contacts.Count];
            PointF[] after = new PointF[_contacts.Count];
            int i = 0;
            foreach (KeyValuePair<uint, PointF> contact in _contacts)
            {
                before[i] = contact.Value;
                after[i++] = contact.Key == id ? position : contact.Value;
            }
            _contacts[id] = position;

            PointF oldCentre = Centre(before);
            PointF newCentre = Centre(after);
            double turn = 0, oldDistance = 0, newDistance = 0;
            int counted = 0;
            for (i = 0; i < before.Length; i++)
            {
                double oldX = before[i].X - oldCentre.X, oldY = before[i].Y - oldCentre.Y;
                double newX = after[i].X - newCentre.X, newY = after[i].Y - newCentre.Y;
                double oldRadius = Math.Sqrt(oldX * oldX + oldY * oldY);
                double newRadius = Math.Sqrt(newX * newX + newY * newY);
                if (oldRadius <= PivotRadius || newRadius <= PivotRadius)
                    continue;
                double angle = Math.Atan2(newY, newX) - Math.Atan2(oldY, oldX);
                if (angle > Math.PI)
                    angle -= 2 * Math.PI;
                else if (angle <= -Math.PI)
                    angle += 2 * Math.PI;
                turn += angle;
                oldDistance += oldRadius;
                newDistance += newRadius;
                counted++;
            }

            SizeF translation = new SizeF(
                _manipulations.HasFlag(ProcessorManipulations.TranslateX) ? newCentre.X - oldCentre.X : 0,
                _manipulations.HasFlag(ProcessorManipulations.TranslateY) ? newCentre.Y - oldCentre.Y : 0);
            float rotation = counted > 0 && _manipulations.HasFlag(ProcessorManipulations.Rotate)
                ? (float)(turn / counted) : 0;
            float scale = counted > 0 && _manipulations.HasFlag(ProcessorManipulations.Scale)
                ? (float)(newDistance / oldDistance) : 1;
            if (ManipulationDelta != null)
                ManipulationDelta(this, new ManipulationDeltaEventArgs(translation, rotation, scale));
        }

        private static PointF Centre(PointF[] points)
        {
            float x = 0, y = 0;
            foreach (PointF point in points)
            {
                x += point.X;
                y += point.Y;
            }
            return new PointF(x / points.Length, y / points.Length);
        }
    }
}
