/*
 * Saves the current clipboard contents when constructed and puts them back when disposed, so a
 * caller can wrap clipboard-using work in a using block and leave the clipboard as it was. The
 * restore works only when the object is constructed before the clipboard is overwritten and
 * disposed afterwards.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public class ClipboardManager : IDisposable
    {
        private RichTextBox clipboardBuffer;
        private System.Drawing.Image clipboardImageBuffer;
        private bool disposedValue;

        public ClipboardManager()
        {
            try
            {
                // An image wins over text: when both are present only the image is kept and
                // restored.
                if (Clipboard.ContainsImage())
                {
                    this.clipboardImageBuffer = Clipboard.GetData(DataFormats.Bitmap) as Image;
                }
                else if (Clipboard.ContainsText())
                {
                    // Pasting into a RichTextBox that is never shown keeps rich formatting, which
                    // SelectAll and Copy later put back.
                    this.clipboardBuffer = new RichTextBox();
                    this.clipboardBuffer.Paste();
                }
            }
            catch (Exception ex)
            {
                // On failure nothing is buffered, so Dispose restores nothing.
                Trace.TraceError(ex.ToString());
            }
        }
        protected void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (this.clipboardBuffer != null)
                    {
                        this.clipboardBuffer.SelectAll();
                        this.clipboardBuffer.Copy();
                        this.clipboardBuffer.Dispose();
                        this.clipboardBuffer = null;
                    }
                    else if (this.clipboardImageBuffer != null)
                    {
                        Clipboard.SetData(DataFormats.Bitmap, this.clipboardImageBuffer);
                        this.clipboardImageBuffer.Dispose();
                        this.clipboardImageBuffer = null;
                    }
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
