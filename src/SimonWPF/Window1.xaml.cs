using System.Windows;

namespace SimonWPF
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Plain window, opened when the screen does not report multitouch.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
        }
    }
}
