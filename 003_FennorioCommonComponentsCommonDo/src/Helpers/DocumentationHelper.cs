/*
 * Builds the online help address for a product. The name is normalized and the current UI language
 * selects a folder. A HEAD request then checks whether that page exists under the running
 * major.minor version, and the address falls back to latest when it does not or the check fails.
 * The request blocks the caller until it completes.
 */
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using System.Diagnostics;
using System;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public class DocumentationHelper
    {
        /// <summary>
        /// Gets the URL for the specified (or if not, the default application) Complete Document set from the product name
        /// </summary>
        public static string GetProductHelpURL(string productName = null)
        {
            if (productName == null)
            {
                productName = Application.ProductName;
            }

            // E.g. "My Product-Suite" becomes "myproductsuite".
            productName = productName.Replace(" ", string.Empty).Replace("-", string.Empty).ToLower();
            string helpFile = string.Format("/{0}/{1}/Default.htm", productName, CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

            bool existsOnCurrentVersion = false;
            string[] versionSplit = Application.ProductVersion.Split('.');
            string currentVersion = string.Format("{0}.{1}", versionSplit[0], versionSplit[1]);
            try
            {
                HttpWebRequest request = WebRequest.Create(@"http://docs.vendor.example/products/" + currentVersion + helpFile) as HttpWebRequest;
                request.Method = "HEAD";

                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                // HttpWebRequest throws WebException for error statuses such as 404, so those
                // reach the silent catch and the latest fallback is used.
                existsOnCurrentVersion = response.StatusCode == HttpStatusCode.OK;
                response.Close();
            }
            catch(WebException)
            {
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
            return @"http://docs.vendor.example/products/" + (existsOnCurrentVersion ? currentVersion : "latest") + helpFile;
        }
    }
}
