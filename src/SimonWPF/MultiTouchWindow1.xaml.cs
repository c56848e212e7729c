/*
 * Lets touch gestures move, turn and resize content on the window's canvas. Stylus down, move and
 * up events pass a position relative to _canvas to a ManipulationProcessor, keyed by the stylus
 * device id so that each finger is tracked on its own. The processor's ManipulationDelta handler
 * then adds the deltas into the translate, rotate and scale transforms, so the transforms keep a
 * running total of all gestures.
 */
using System;
using System.Windows;
using Windows7.Multitouch.WPF;
using Windows7.Multitouch.Manipulation;

namespace SimonWPF
{
    /// <summary>
    /// Interaction logic for MultiTouchWindow1.xaml
    /// </summary>
    public partial class MultiTouchWindow1 : Window
    {
        private ManipulationProcessor _processor;

        public MultiTouchWindow1()
        {
            _processor = new ManipulationProcessor(ProcessorManipulations.All);
            InitializeComponent();
            Loaded += delegate (object s, RoutedEventArgs e)
            {
                // Stylus events are switched on only once the window has loaded.
                Factory.EnableStylusEvents(this);
            };
            SizeChanged += delegate (object s, SizeChangedEventArgs e) { };
            StylusDown += delegate (object s, System.Windows.Input.StylusDownEventArgs e)
            {
                _processor.ProcessDown((uint)e.StylusDevice.Id,
                    PointUtil.ToDrawingPointF(e.GetPosition(_canvas)));
            };
            StylusUp += delegate (object s, System.Windows.Input.StylusEventArgs e)
            {
                _processor.ProcessUp((uint)e.StylusDevice.Id,
                    PointUtil.ToDrawingPointF(e.GetPosition(_canvas)));
            };
            StylusMove += delegate (object s, System.Windows.Input.StylusEventArgs e)
            {
                _processor.ProcessMove((uint)e.StylusDevice.Id,
                    PointUtil.ToDrawingPointF(e.GetPosition(_canvas)));
            };
            _processor.ManipulationDelta += new EventHandler<ManipulationDeltaEventArgs>(ProcessManipulationDelta);
            _processor.PivotRadius = 2;
        }

        private void ProcessManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            _translate.X += e.TranslationDelta.Width;
            _translate.Y += e.TranslationDelta.Height;
            // The rotation delta arrives in radians and is converted to degrees, so a delta of π/2
            // adds 90 to the angle.
            _rotate.Angle += e.RotationDelta * (180.0 / Math.PI);
            // The scale is multiplied, not added, so two deltas of 1.1 in a row give a total scale
            // of 1.21. Both axes get the same factor, which keeps the aspect ratio.
            _scale.ScaleX *= e.ScaleDelta;
            _scale.ScaleY *= e.ScaleDelta;
        }
    }
}
