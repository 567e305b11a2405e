/*
 * Holds at most one splash form in static state; ShowSplash creates and shows it only when none
 * exists, and CloseSplash closes it.
 */
namespace LeafThrough.SplashForm
{
    class Splash
    {
        static private SplashForm _form;
        static public SplashForm Form
        {
            get { return _form; }
        }

        static public void ShowSplash()
        {
            if (_form == null)
            {
                _form = new SplashForm();
                _form.Show();
            }
        }

        static public void CloseSplash()
        {
            if (_form != null)
            {
                _form.Close();
                // Clearing the field lets a later ShowSplash build a new form.
                _form = null;
            }
        }
    }
}
