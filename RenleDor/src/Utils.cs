/*
 * Loads a bitmap that is embedded as a manifest resource in the executing assembly, and returns
 * null when no resource matches.
 */
using System.Drawing;
using System.Reflection;

namespace RenleDor
{
	public class Utils
	{
        public static Bitmap GetBitmap(string name)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // For assembly name X and name "Logo", the resource looked up is "X.Bitmaps.Logo.bmp",
            // so callers pass the name without its extension.
            string s = string.Format("{0}.Bitmaps.{1}.bmp", assembly.GetName().Name, name);
            System.IO.Stream manifestResourceStream = assembly.GetManifestResourceStream(s);
            
            if (manifestResourceStream == null)
            {
                return null;
            }

            return new Bitmap(manifestResourceStream);
        }
    }
}
