/*
 * Loads six embedded font resources into one private font collection and hands out Font objects
 * from it by family name. InitializeFonts must run before any getter, because get_font reads the
 * collection it creates; called earlier, a getter logs the exception and returns null. A family
 * name that is not found falls back to the shared family name.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;

namespace EMS
{
    public static class FontManager
    {
        public static Font Oswald_Regular(float size) => get_font("Oswald_Regular", "Oswald", size);
        public static Font Oswald_Bold(float size) => get_font("Oswald_Bold", "Oswald", size);
        public static Font Oswald_ExtraLight(float size) => get_font("Oswald_ExtraLight", "Oswald", size);
        public static Font Oswald_Light(float size) => get_font("Oswald_Light", "Oswald", size);
        public static Font Oswald_Medium(float size) => get_font("Oswald_Medium", "Oswald", size);
        public static Font Oswald_SemiBold(float size) => get_font("Oswald_SemiBold", "Oswald", size);

        /// <summary>
        /// Looks up the exact family name first, then the fallback name. For example, a request for
        /// Oswald_Bold that matches no loaded family returns the Oswald family at the given size,
        /// and the result is null when neither name matches.
        /// </summary>
        private static Font get_font(string familyName, string familyFallbackName, float size)
        {
            try
            {
                FontFamily ff = fonts.Families.FirstOrDefault(f => f.Name == familyName);

                if (ff == null)
                {
                    ff = fonts.Families.FirstOrDefault(f => f.Name == familyFallbackName);
                }

                if (ff != null)
                {
                    // Mono's libgdiplus draws a PrivateFontCollection's fonts as empty boxes, so there
                    // the family is asked for by name: the installed Oswald, else the default font.
                    return Type.GetType("Mono.Runtime") != null ? new Font(ff.Name, size) : new Font(ff, size);
                }
            }
            catch (Exception ex)
            {
                Common.WriteLog(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Set only by InitializeFonts; each call replaces the collection with a new one.
        /// </summary>
        private static PrivateFontCollection fonts { get; set; }

        public static void InitializeFonts()
        {
            fonts = new PrivateFontCollection();

            initialize_font(Properties.Resources.Oswald_Regular);
            initialize_font(Properties.Resources.Oswald_Bold);
            initialize_font(Properties.Resources.Oswald_ExtraLight);
            initialize_font(Properties.Resources.Oswald_Light);
            initialize_font(Properties.Resources.Oswald_Medium);
            initialize_font(Properties.Resources.Oswald_SemiBold);
        }

        /// <summary>
        /// AddMemoryFont takes a pointer, so the bytes are copied into an unmanaged block that must
        /// stay allocated while the collection uses the font. Nothing here frees that block.
        /// </summary>
        private static void initialize_font(byte[] font)
        {
            try
            {
                int dataLength = font.Length;

                IntPtr ptrData = Marshal.AllocCoTaskMem(dataLength);
                Marshal.Copy(font, 0, ptrData, dataLength);

                fonts.AddMemoryFont(ptrData, dataLength);
            }
            catch (Exception ex)
            {
                Common.WriteLog(ex.ToString());
            }
        }
    }

}
