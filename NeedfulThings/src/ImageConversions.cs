/*
 * Rotates or flips a GDI+ image by passing it through PNG files in the user's Personal folder,
 * then returns an in-memory copy of the result. RotateImage reads the timestamp-based temporary
 * path once, saves and reloads the image from disk, applies RotateFlip, copies the bitmap, and
 * deletes the temporary files in a finally block. Every failure is written to the event log
 * instead of being thrown, so callers get the original image back when rotation fails.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using ErrorLogging;
using System.Diagnostics;

namespace NeedfulThings
{
    public static class ImageConversions
    {
        /// <summary>
        /// Each read builds a new path from the current UTC file time, so callers must read it once
        /// and reuse the value to keep the file names matching.
        /// </summary>
        static string TempImageFileNameAndPathWithoutExtension
        {
            get
            {
                return SystemInfo.DirectoryPath.Personal + @"\" + DateTime.UtcNow.ToFileTimeUtc().ToString();
            }
        }

        /// <summary>
        /// Returns the first installed encoder whose MIME type matches exactly, for example
        /// "image/png", or null when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            foreach (ImageCodecInfo encoder in ImageCodecInfo.GetImageEncoders())
            {
                if (encoder.MimeType == mimeType)
                {
                    return encoder;
                }
            }
            return null;
        }

        
        public static Image RotateImage(Image param_ImageIncoming, RotateFlipType RotationAngle)
        {
            Image outputImage = param_ImageIncoming;

            try
            {
                string temporaryOutputFileNameAndPath = TempImageFileNameAndPathWithoutExtension;
                try
                {
                    param_ImageIncoming.Save(temporaryOutputFileNameAndPath + ".png");
                    Bitmap _tempImageBitmap = new Bitmap(temporaryOutputFileNameAndPath + ".png");

                    //Save into File has to be done here because GDI+ is a mess!
                    _tempImageBitmap.RotateFlip(RotationAngle);
                    _tempImageBitmap.Save(temporaryOutputFileNameAndPath + "rot.png");
                    // The copy does not depend on the file-backed bitmap, which keeps its source
                    // file locked; disposing that bitmap afterwards lets the deletes below
                    // succeed.
                    outputImage = new Bitmap(_tempImageBitmap);
                    outputImage.Save(temporaryOutputFileNameAndPath + "_.png");
                    _tempImageBitmap.Dispose();
                }
                catch (Exception _Exception)
                {
                    StackTrace sTrace = new StackTrace(true);
                    EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
                }
                finally
                {
                    // File.Delete does not throw for a missing file, so this cleanup also works
                    // when the save steps stopped partway.
                    try
                    {
                        File.Delete(temporaryOutputFileNameAndPath + "rot.png");
                        File.Delete(temporaryOutputFileNameAndPath + "_.png");
                        File.Delete(temporaryOutputFileNameAndPath + ".png");
                    }
                    catch (Exception _Exception)
                    {
                        StackTrace sTrace = new StackTrace(true);
                        EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception _Exception)
            {
                StackTrace sTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
            }

            return outputImage;
        }


    }
}
