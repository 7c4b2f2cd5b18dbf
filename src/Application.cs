using UIKit;

namespace Shared
{
    public static class Application
    {
        /// <summary>
        /// Width of the screen that sizes are designed for.
        /// </summary>
        const int DesignWidth = 750;
        /// <summary>
        /// Scales a width given for the design screen to the width of the current screen.
        /// </summary>
        public static int GetRealWidth(int width)
        {
            return (int)(width * UIScreen.MainScreen.Bounds.Width / DesignWidth);
        }
    }
}
