using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Xml;
using System.IO;
using TeamServer.Configuration;

namespace TeamServer.Utils
{
	/// <summary>
	/// Summary description for StaticFunctions.
	/// </summary>
	public class StaticFunctions
	{
        public static XmlDocument UIxmlDoc;//stores the xml doc
        private static string xmlCursorLocation;//stores the location within the xml doc

        /// <summary>
        /// Send mail to specified emails
        /// </summary>
        /// <param name="emails"></param>
        public static void MailTo(string emails)
        {
            OpenURL("mailto:"+emails);
        }

        /// <summary>
        /// Opens specified url with the default application
        /// </summary>
        /// <param name="url"></param>
        public static void OpenURL(string url)
        {
            // Mono's shell execute finds the desktop's opener (xdg-open) but never runs it for a URL
            // (it ends in "Cannot find the specified file"), so off Windows the opener is started itself.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + url + "\"");
            else
                System.Diagnostics.Process.Start(url);
        }
        
        private static void xmlLoad()//loads the xml doc
        {
            UIxmlDoc = new XmlDocument();
            string ui = "RegistrationFlow";
            UIxmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities in the file are not fetched.
            UIxmlDoc.XmlResolver = null;
            UIxmlDoc.Load(Path.Combine(TSSettings.SDKDirectory, ui + ".xml"));
            xmlCursorLocation = ui + "/";
        }
        public static string GetXMLError(string xmlLocation, string xmlDoc, string xmlNode)//location with file then the name of the file
        {
            try
            {//Get UI Flow Error
                // The document is loaded lazily on first use and cached in static fields for later
                // calls.
                if (xmlCursorLocation == null || UIxmlDoc == null)
                {
                    xmlLoad();
                }
                // The path is the root "RegistrationFlow/" followed by location and node; a
                // missing node gives a NullReferenceException, which the catch turns into null, as
                // it does a missing or malformed file.
                return UIxmlDoc.SelectSingleNode(xmlCursorLocation + xmlLocation + "/" + xmlNode).InnerText;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Pretyfies string by adding ".." to show that there are more chars.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="pixels"></param>
        /// <param name="thisFont"></param>
        /// <returns></returns>
        public static string FitText(string text, int pixels, Font thisFont, string addAfter)
        {
            Label tmpL = new Label();
            Graphics g = tmpL.CreateGraphics();
            SizeF size;
            // One pixel of slack is kept, and the trimmed suffix's width is reserved up front so
            // the text plus suffix fits within pixels.
            float w = pixels - 1;
            bool trimmed = false;
            string result = String.Empty;

            if (thisFont == null) {
                thisFont = tmpL.Font;
            }

            // addAfter must not be null; it is always trimmed before it is measured or appended.
            if (addAfter.Trim().Length > 0)
            {
                w -= g.MeasureString(addAfter.Trim(), thisFont).Width;
            }

            // If the suffix alone fills the width, the result is "" with no suffix.
            if (w > 0)
            {
                result = text;
                do
                {
                    size = g.MeasureString(result, thisFont);
                    if (size.Width > w)
                    {
                        // Cuts in proportion to the overshoot, e.g. 100 chars at 250 px into 200
                        // px keeps 80, then measures again, since glyph widths differ.
                        result = result.Substring(0, (int)(result.Length * w / (size.Width)));
                        trimmed = true;
                    }
                } while (size.Width > w);
            }

            // The suffix is appended only when text was actually cut.
            if (trimmed && addAfter.Trim().Length > 0)
            {
                result += addAfter.Trim();
            }

            g.Dispose();
            g = null;
            tmpL.Dispose();
            tmpL = null;

            return result;
        }

        public static void SetProcessPriority(ProcessPriorityClass prClass)
        {
            Process thisProcess = Process.GetCurrentProcess();
            thisProcess.PriorityClass = prClass;
        }

	}
}
