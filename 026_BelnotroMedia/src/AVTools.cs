/*
 * Drives an external ffmpeg process to convert, trim and inspect media files, learning everything
 * from the text ffmpeg writes to standard error. Each operation builds a command line and starts
 * ffmpeg hidden with stderr redirected. It reads stderr line by line to pick up the duration,
 * progress, stream descriptions and known error phrases, and then judges success by whether a
 * non-empty output file exists. EncoderParams turns its fields into the argument string for
 * Convert, and GetMediaInfo fills a MediaInfo that GetVideoSize, GetDuration and SaveImage read.
 * Each method that starts ffmpeg first calls the reference-counted SetErrorMode(true), which
 * shares its saved state through static fields, and calls SetErrorMode(false) on its way out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Belnotro.UIComponents.Dialogs;
using Belnotro.Utils;
using Belnotro.UIComponents;
using Belnotro.Media;
using Belnotro.UIComponents.View.CustomControls;
using System.Globalization;

namespace Belnotro.Media {
    /// <summary>
    /// Uses FFMPEG.exe to convert a video to FLV.
    /// </summary>
    public class AVTools {
        /// <summary>
        /// Bare executable name looked for in the program's execution directory; FFMpegPath falls
        /// back to plain "ffmpeg" so that the system path search finds it.
        /// </summary>
        public const string FFMPEG = "ffmpeg.exe";
        /// <summary>
        /// Native Win32 call that sets the process error mode and returns the previous mode; it is
        /// reached only through the bool overload at the end of the class, which skips it when not
        /// on Windows.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="SetErrorMode")]
        private static extern int SetErrorMode (int errorMode);
        /// <summary>
        /// m_errorMode keeps the mode in force before the first nested disable, m_counter counts
        /// disables not yet matched by an enable, and m_lock guards both, so conversions running on
        /// different threads share one saved mode.
        /// </summary>
        static int m_errorMode = 0;
        static int m_counter = 0;
        static object m_lock = new object ();

        /// <summary>
        /// ffmpeg.exe beside the program where it ships with it (Windows), else ffmpeg from the
        /// PATH (the system's ffmpeg package).
        /// </summary>
        static string FFMpegPath {
            get {
                // Checked on every read, so placing ffmpeg.exe beside the program takes effect on
                // the next call without a restart.
                string path = Path.Combine (FileManager.Current.ExecutionDirectory, FFMPEG);
                return File.Exists (path) ? path : "ffmpeg";
            }
        }


        /// <summary>
        /// EXAMPLE: ffmpeg -i input.avi -r 29.97 -vcodec flv -b 512k -acodec libmp3lame -ab 128k -ar 44100 output.flv
        /// </summary>
        public static bool Convert (EncoderParams p) {
            // Set by an error phrase, a zero or unparsable duration, or a missing or empty output
            // file; the return value also folds in cancellation.
            bool error = false;
            // Paired with SetErrorMode(false) just before the return; every break out of the read
            // loop below still reaches that call.
            SetErrorMode (true);

            string type = p.VideoType;
            // The progress form is static and shared, so it is opened only when asked for; every
            // later use of ProgressForm in this method is guarded by the same ShowProgress flag.
            if (p.ShowProgress) {
                ProgressForm.OpenProgressForm ("Converting to " + type + " Format.", ProgressBarStyle.Blocks, true);
            }
            string errorMessage = string.Empty;

            // EncoderParams.ToString builds the whole argument string, including the input, the
            // optional second audio input and the output file.
            string arguments = p.ToString ();

            Process process = new Process ();
            process.StartInfo.FileName = FFMpegPath;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;//Let's us redirect output stream, so we can read which frame it is processing.
            process.StartInfo.RedirectStandardError = true;
            // Standard input is redirected so that a "q" can be written to ffmpeg when the run is
            // stopped early after the loop.
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.ErrorDialog = false;
            process.Start ();
            string output;
            // Zero until ffmpeg's Duration line is read; then seconds, or a total frame count when
            // a frame rate is set.
            double duration = 0; //Max number of frames/seconds.
            int i, progress;
            // Marker pair that brackets the progress value on ffmpeg's status lines; swapped to
            // "frame=" and " fps=" when frames are counted instead of seconds.
            string timePrefix = "time=";
            string timeSufix = " bitrate";
            double outputVal;
            // True while ffmpeg is still describing its inputs; the first line starting with
            // "Output " clears it so that output stream lines are not added to streams.
            bool lookingInput = true;
            // Input stream descriptions with the leading "Stream " removed, such as "#0.1: Audio:
            // wmav2, 22050 Hz, stereo, 128 kb/s", used to name the stream in an unsupported-codec
            // message.
            List<string> streams = new List<string>();
            // Reads until ffmpeg closes stderr, the caller sets UserCanceled, or the visible
            // progress form reports a cancel; a cancel is only noticed when the next line arrives.
            while ((output = process.StandardError.ReadLine ()) != null && !p.UserCanceled &&
                (!p.ShowProgress || !ProgressForm.Cancelled)) {
                output = output.Trim ();
                if ((i = output.IndexOf (timePrefix)) > -1) {
                    //This is where FFMPEG outputs duration, so let's update the progress bar.
                    if (p.ShowProgress) {
                        //10.04 bitrate=1155.3kbits/s
                        string value = output.Substring (i + timePrefix.Length, output.IndexOf (timeSufix) - i - timePrefix.Length);
                        // Newer encoders write "time=00:00:10.04" where older ones wrote seconds.
                        TimeSpan ts;
                        // Tries a plain number first, then a clock time: "00:00:10.04" fails the
                        // number parse and becomes 10.04 seconds. If both parses fail, outputVal
                        // holds the 0 left by the failed double.TryParse.
                        if (!double.TryParse (value, NumberStyles.Number, StringUtils.USNumberFormatInfo, out outputVal) && TimeSpan.TryParse (value, CultureInfo.InvariantCulture, out ts))
                            outputVal = ts.TotalSeconds;
                        // Percent of the total, rounded: with a 100 second duration and 10.04
                        // seconds done, 10.04*100/100 gives 10; in frame mode at 25 fps the total
                        // is 2500 frames, and frame=250 also gives 10.
                        progress = System.Convert.ToInt32 (((outputVal) * 100d) / (duration));
                        // Capped so that the progress bar never receives a value above 100.
                        if (progress > 100) {
                            progress = 100;
                        }
                        ProgressForm.ProgressBarValue = progress;
                    }
                }
                else if (output.IndexOf ("Error while decoding stream", StringComparison.InvariantCultureIgnoreCase) > -1) {
                    //ERROR: Invalid Data found when processing input
                    errorMessage = "Error while decoding stream.";
                    // Killed at once on a decode error; the block after the loop then sees error
                    // set and tries "q" and Kill again inside a try that absorbs any failure.
                    process.Kill ();
                    error = true;
                    break;
                }
                else if (output.IndexOf ("Unsupported codec", StringComparison.InvariantCultureIgnoreCase) > -1) {
                    string stream = null; //Video or Aduio
                    string codec = null; //e.g. wmav2
                    foreach (string s in streams) {
                        // The four characters from "#" are the stream id, such as "#0.1", matched
                        // against the stored input stream lines. If no stored line matches, stream
                        // and codec stay null and string.Format writes them as empty text.
                        if (s.IndexOf (output.Substring (output.IndexOf ("#"), 4)) > -1) {
                            // Position 6 is just past "#0.1: ", so this takes "Audio" and codec
                            // takes "wmav2". The message then reads "Unsupported Audio codec
                            // (wmav2)."
                            stream = s.Substring (6, s.IndexOf (":", 6) - 6);
                            // Skips the ": " after the stream kind, so v points at the first
                            // character of the codec name.
                            int v = s.IndexOf (":", 6) + 2;
                            codec = s.Substring (v, s.IndexOf (",", v) - v);
                            break;
                        }
                    }
                    errorMessage = string.Format("Unsupported {0} codec ({1}).", stream, codec);
                    process.Kill ();
                    error = true;
                    break;
                }
                else if (output.IndexOf ("Unknown Format", StringComparison.InvariantCultureIgnoreCase) > -1) {
                    // Unlike the two cases above, the process is not killed here; the block after
                    // the loop stops it because error is set. The same holds for the
                    // codec-parameters case below.
                    errorMessage = "Unknown Format.";
                    error = true;
                    break;
                }
                else if (output.IndexOf ("could not find codec parameters", StringComparison.InvariantCultureIgnoreCase) > -1) {
                    errorMessage = "Could not find codec parameters.";
                    error = true;
                    break;
                }
                else {
                    // Lines matching none of the phrases above are used only to learn the
                    // duration, the input streams and where the output description starts.
                    if (output.StartsWith ("Duration: ")) {
                        //This tells the total runtime of the media.
                        //record the length to get total percentage later.
                        string[] args = output.Substring (10).Split (',');
                        TimeSpan t;
                        // A failed parse, including a Duration reading "N/A", leaves t at zero,
                        // which the check below turns into an error with an empty detail message.
                        TimeSpan.TryParse (args[0].Trim (), out t);
                        duration = t.TotalSeconds;

                        if (duration <= 0) {
                            error = true;
                            break;
                        }
                        else {
                            // With a frame rate set, progress is tracked in frames: 100 seconds at
                            // 25 gives 2500, compared against the number after "frame=". The same
                            // rate is passed to ffmpeg as -r, so the output's frame count follows
                            // it.
                            if (p.FrameRate != 0) {
                                duration *= p.FrameRate;
                                timePrefix = "frame=";
                                timeSufix = " fps=";
                            }
                        }
                    }
                    else if (lookingInput && output.StartsWith ("Stream ")) {
                        streams.Add (output.Substring (7));
                    }
                    else if (output.StartsWith ("Output ")) {
                        lookingInput = false;
                    }
                }
            }
            

            // Stops ffmpeg when the loop ended through a cancel or an error. It writes "q" first,
            // then kills; either call may fail on a process that has already exited, and the empty
            // catch absorbs that.
            if ((p.ShowProgress && ProgressForm.Cancelled) || error || p.UserCanceled) {
                if (!process.HasExited) {
                    try {
                        process.StandardInput.WriteLine ("q");//requests to stip processing.
                        process.Kill ();
                    }
                    catch (Exception) {
                    }
                }
            }
            // Waits in every case, so that ffmpeg has exited before the output file is deleted or
            // measured below.
            process.WaitForExit ();
            // Copies the progress form's cancel into UserCanceled so that the caller sees a cancel
            // made through the dialog; a cancel already set by the caller is kept.
            if (p.ShowProgress && !p.UserCanceled) {
                p.UserCanceled = ProgressForm.Cancelled;
            }

            // A partial output file is removed whenever the run was canceled or failed.
            if (p.UserCanceled || error) {
                if (File.Exists (p.OutputFile)) {
                    File.Delete (p.OutputFile);
                }
            }

            // A run with no error phrase can still produce nothing, so a missing or empty output
            // file also counts as an error; the dialog below then shows with an empty detail line.
            if (!error && !p.UserCanceled) {
                if (!File.Exists (p.OutputFile) || new FileInfo (p.OutputFile).Length <= 0) {
                    error = true;
                }
            }

            if (p.ShowProgress) {
                ProgressForm.CloseProgressForm ();
            }

            if (p.ShowErrorDialog) {
                if (error) {
                    Announcer.AnnounceExclamation ("Unable to convert \"" + Path.GetFileName (p.InputFile) + "\" to " + type + " Video format.\r\n" + errorMessage, "Video Converter");
                }
            }
            SetErrorMode (false);
            // True only when nothing canceled the run and no error was found; a plain cancel shows
            // no dialog, because error stays false.
            return !p.UserCanceled && !error;
        }

        /// <summary>
        /// Copys the video portion from a source file to a destination file.
        /// Files can NOT be the same.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        /// <returns></returns>
        public static bool EditVideo (string sourceFile, string destinationFile, bool video, bool audio, decimal position, decimal duration, out bool canceled) {
            bool error = false;
            SetErrorMode (true);

            // Unlike Convert, the progress form is always shown, and its Cancelled flag is both
            // the cancel input and the value reported through canceled.
            ProgressForm.OpenProgressForm ("Converting Video.  Please wait...", ProgressBarStyle.Blocks, true);

            // For position 12.5 and duration 30 this gives -i "a.avi" -y -q:v 0 -ss 12.5 -t 30
            // "b.avi", plus -vn or -an to drop video or audio. Because -ss follows -i, ffmpeg
            // decodes from the start and discards everything up to the position.
            string arguments = "-i \"" + sourceFile + "\" -y -q:v 0 -ss " + position.ToString (StringUtils.USNumberFormatInfo) + " -t " + duration.ToString (StringUtils.USNumberFormatInfo)
                + (video ? "" : " -vn") + (audio ? "" : " -an") + " \"" + destinationFile + "\"";

            Process process = new Process ();
            process.StartInfo.FileName = FFMpegPath;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;//Let's us redirect output stream, so we can read which frame it is processing.
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.ErrorDialog = false;
            process.Start ();
            string output;
            // Total seconds of the whole source from its Duration line; progress is measured
            // against this length, not against the requested clip duration.
            double d = 0; //Max number of frames/seconds.
            int i, progress;
            double val;
            while ((output = process.StandardError.ReadLine ()) != null && !ProgressForm.Cancelled) {
                output = output.Trim ();
                if (output.StartsWith("Error while decoding stream", StringComparison.CurrentCultureIgnoreCase)) {
                    //ERROR: Invalid Data found when processing input
                    process.Kill ();
                    error = true;
                    break;
                }
                // Once the Duration line is found, the inner loop consumes the rest of stderr for
                // progress. When it ends because the stream closed, the outer ReadLine also
                // returns null; after a decode-error break, the outer loop resumes on whatever
                // output the killed process still had.
                if (output.StartsWith ("Duration:")) {
                    //Duration: 00:01:42.41, start: 0.000000, bitrate: 1221 kb/s
                    //Duration: 02:03:31.20, start: 0.000000, bitrate: 1220 kb/s
                    string[] args = output.Substring (10).Split (',');
                    TimeSpan t;
                    TimeSpan.TryParse (args[0].Trim (), out t);
                    d = t.TotalSeconds;
                    // A zero or unparsable duration sets the form's Cancelled flag, which stops
                    // both loops and makes the method report canceled through its out parameter.
                    if (d==0) {
                        error = true;
                        ProgressForm.Cancelled = true;
                        break;
                    }
                    while ((output = process.StandardError.ReadLine ()) != null && !ProgressForm.Cancelled) {
                        if (output.StartsWith("Error while decoding stream", StringComparison.CurrentCultureIgnoreCase)) {
                            //ERROR: Invalid Data found when processing input
                            process.Kill ();
                            error = true;
                            break;
                        }
                        if ((i = output.IndexOf ("time=")) > -1) {
                            //10.04 bitrate=1155.3kbits/s
                            string value = output.Substring (i + 5, output.IndexOf (" bitrate=") - i - 5);
                            // Newer encoders write "time=00:00:10.04" where older ones wrote seconds.
                            TimeSpan ts;
                            // Same number-then-clock parse as in Convert. If both parses fail, val
                            // holds the 0 left by the failed double.TryParse.
                            if (!double.TryParse (value, NumberStyles.Number, StringUtils.USNumberFormatInfo, out val) && TimeSpan.TryParse (value, CultureInfo.InvariantCulture, out ts))
                                val = ts.TotalSeconds;
                            // For example, 51.2 seconds into a 102.41 second source gives
                            // 51.2*100/102.41, about 49.995, which rounds to 50.
                            progress = System.Convert.ToInt32 (((val) * 100) / (d));
                            if (progress > 100) {
                                progress = 100;
                            }
                            ProgressForm.ProgressBarValue = progress;
                        }
                    }

                }
                else if (output.Contains ("Unknown Format") ||
                            output.IndexOf("Could not find codec parameters", StringComparison.CurrentCultureIgnoreCase) > 0) {
                    error = true;
                    ProgressForm.Cancelled = true;
                    break;
                }
            }

            // A still-running ffmpeg is killed only after a cancel, including the cancels set
            // above for bad input; after a normal end it is left to exit on its own.
            if (ProgressForm.Cancelled && !process.HasExited) {
                try {
                    process.Kill ();
                }
                catch (Exception) {
                }
            }
            process.WaitForExit ();
            canceled = ProgressForm.Cancelled;
            ProgressForm.CloseProgressForm ();
            // Success needs a non-empty destination file and no cancel, whatever ffmpeg printed.
            if (canceled || !File.Exists (destinationFile) || new FileInfo (destinationFile).Length == 0) {
                error = true;
            }
            SetErrorMode(false);
            return !error;
        }

        #region Media Util Functions

        /// <summary>
        /// Converts a video file to FLV format.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        /// <returns></returns>
        public static bool ConvertToFLV (string sourceFile, string destinationFile) {
            // Runs Convert with every EncoderParams default: FLV video at 700k, 128k MP3 audio at
            // 44100 Hz, and the progress form and error dialog both shown.
            EncoderParams p = new EncoderParams ();
            p.OutputFile = destinationFile;
            p.InputFile = sourceFile;
            return Convert (p);
        }

        /// <summary>
        /// Returns the video size in the MediaFile.
        /// </summary>
        /// <returns></returns>
        public static Size GetVideoSize (string sourceFile) {
            // Each call starts its own ffmpeg probe; a size that could not be parsed comes back as
            // the default Size of 0 by 0.
            return GetMediaInfo (sourceFile).VideoSize;
        }

        /// <summary>
        /// Returns the lenght of the media file in seconds.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <returns></returns>
        public static double GetDuration (string sourceFile) {
            // Zero when the Duration line was missing or could not be parsed.
            return GetMediaInfo(sourceFile).Duration;
        }

        /// <summary>
        /// Saves an image with from the media.
        /// </summary>
        /// <param name="videoFile"></param>
        /// <param name="imageFile"></param>
        /// <returns></returns>
        public static bool SaveImage (string videoFile, string imageFile) {
            SetErrorMode (true);
            MediaInfo info = GetMediaInfo (videoFile);
            // A zero duration, meaning the probe failed or found no Duration line, returns before
            // ffmpeg is run and restores the error mode first.
            if (info.Duration == 0) {
                SetErrorMode (false);
                return false;
            }
            // Picks a frame 10 seconds in, or one second before the end for shorter media, but
            // never earlier than 0.5 s: 60 s gives 10, 4 s gives 3, and 1.2 s gives 0.5.
            double position = Math.Min (10, info.Duration - 1);
            position = Math.Max (0.5, position);

            try {
                Process p = new Process ();
                p.StartInfo.FileName = FFMpegPath;
                // -f image2 with -vframes 1 writes a single picture to imageFile, -an drops the
                // audio, and -y overwrites an existing file.
                p.StartInfo.Arguments = "-i \"" + videoFile + "\" -y -f image2 -ss " +
                  position.ToString(StringUtils.USNumberFormatInfo) + " -r 1 -vframes 1 -an \"" + imageFile + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;//Let's us redirect output stream, so we can read which frame it is processing.
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.ErrorDialog = false;
                p.Start ();
                string output;
                while ((output = p.StandardError.ReadLine ()) != null) {
                    if (output.Trim().StartsWith("Error while decoding stream", StringComparison.CurrentCultureIgnoreCase)) {
                        //ERROR: Invalid Data found when processing input
                        p.Kill ();
                        break;
                    }
                }
                // Waits at most five seconds after stderr closes, then kills a process that is
                // still running.
                p.WaitForExit (5000);

                if (!p.HasExited) {
                    p.Kill ();
                }
            }
            catch {
            }
            SetErrorMode (false);
            // Success is judged only by the image file existing with content; exceptions from
            // starting or waiting on ffmpeg are swallowed above.
            return File.Exists (imageFile) && new FileInfo (imageFile).Length > 0;
        }

        public static Image GetImage(string videoFile) {
            Image img = null;

            // A fresh GUID name in the temporary directory keeps concurrent calls from writing the
            // same file.
            string imageFile = Path.Combine(FileManager.Current.TemporaryDirectory, Guid.NewGuid().ToString() + ".jpg");
            if (SaveImage(videoFile, imageFile)) {
                // A Bitmap made from a stream needs that stream to stay open, so a copy is taken;
                // the copy lets the stream close and the temporary file be deleted while the
                // returned image stays usable.
                using (FileStream s = File.OpenRead(imageFile)) {
                    using (Bitmap b = new Bitmap(s)) {
                        img = new Bitmap(b);
                    }
                }

                // A failed delete is ignored, since the image is already held in memory.
                try {
                    File.Delete(imageFile);
                }
                catch {
                }
            }

            // Null when SaveImage could not extract a frame.
            return img;
        }

        /// <summary>
        /// Runs ffmpeg with an input but no output, so ffmpeg prints the input description to
        /// stderr and stops without converting; the description is parsed into a MediaInfo. Fields
        /// that were not found keep their defaults.
        /// </summary>
        public static MediaInfo GetMediaInfo (string mediaFile) {
            SetErrorMode (true);
            MediaInfo media = new MediaInfo ();

            Process process = new Process ();
            try {
                process.StartInfo.FileName = FFMpegPath;
                process.StartInfo.Arguments = "-i \"" + mediaFile + "\"";
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;//Let's us redirect output stream, so we can read which frame it is processing.
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.ErrorDialog = false;
                process.Start ();
                string output;
                while ((output = process.StandardError.ReadLine ()) != null) {
                    output = output.Trim ();
                    if (output.StartsWith ("Error while decoding stream", StringComparison.CurrentCultureIgnoreCase)) {
                        //ERROR: Invalid Data found when processing input
                        media.Error = "Error while decoding stream.";
                        process.Kill ();
                        break;
                    }
                    else if (output.IndexOf ("Unknown Format", StringComparison.CurrentCultureIgnoreCase) > 0) {
                        media.Error = "Unknown Format.";
                        break;
                    }
                    else if (output.IndexOf ("could not find codec parameters", StringComparison.CurrentCultureIgnoreCase) > 0) {
                        media.Error = "Could not find codec parameters.";
                        break;
                    }

                    // For "Duration: 00:01:42.41, start: 0.000000, bitrate: 1221 kb/s" the three
                    // comma parts give Duration 102.41 s, Start 0 and Bitrate 1221.
                    if (output.StartsWith ("Duration: ", StringComparison.InvariantCultureIgnoreCase)) {
                        string[] args = output.Split (',');
                        TimeSpan t;
                        double val;
                        int i;
                        foreach (string s in args) {
                            string val2 = s.Trim ();
                            if (val2.StartsWith ("Duration: ", StringComparison.InvariantCultureIgnoreCase)) {
                                //This tells the total runtime of the media.
                                if (TimeSpan.TryParse (val2.Substring (10), out t)) {
                                    media.Duration = t.TotalSeconds;
                                }
                            }
                            else if (val2.StartsWith ("start: ", StringComparison.InvariantCultureIgnoreCase)) {
                                if (double.TryParse (val2.Substring (7), NumberStyles.Number, StringUtils.USNumberFormatInfo, out val)) {
                                    media.Start = val;
                                }
                            }
                            else if (val2.StartsWith ("bitrate: ", StringComparison.InvariantCultureIgnoreCase) && val2.EndsWith ("/s")) {
                                // Takes the text between "bitrate: " and the next space, so
                                // "bitrate: 1221 kb/s" gives 1221; the EndsWith("/s") check above
                                // skips "bitrate: N/A".
                                if (int.TryParse (val2.Substring (9, val2.IndexOf (" ", 9) - 9), out i)) {
                                    media.Bitrate = i;
                                }
                            }
                        }
                    }
                    else if (output.StartsWith ("Stream ", StringComparison.InvariantCultureIgnoreCase)) {
                        // Later stream lines overwrite the fields set by earlier ones of the same
                        // kind.
                        if (output.Contains ("Video: ")) {
                            try {
                                // The +6 keeps the space after the colon, so each comma part
                                // starts with a space, which the Substring(1, …) calls below rely
                                // on; args[0] is trimmed to get the codec.
                                string videoOut = output.Substring (output.IndexOf ("Video: ") + 6);
                                string[] args = videoOut.Split (',');
                                media.VideoCodec = args[0].Trim ();
                                // The size is read from the third comma part, as in "h264,
                                // yuv420p, 1280x720 [SAR 1:1 DAR 16:9]", which gives 1280 and the
                                // leading digits 720 of the second half. A third part with no 'x'
                                // makes sizeArgs[1] throw, and the catch below drops the rest of
                                // the line, including frame rate and bitrate.
                                if (args.Length > 2) {
                                    string[] sizeArgs = args[2].Split ('x');
                                    string x = sizeArgs[0].Trim ();
                                    string y = string.Empty;
                                    foreach (char c in sizeArgs[1]) {
                                        if (!char.IsNumber (c)) {
                                            break;
                                        }
                                        y += c;
                                    }

                                    int w, h;
                                    if (int.TryParse (x, out w) && int.TryParse (y, out h)) {
                                        media.VideoSize = new Size (w, h);
                                    }
                                }
                                int i;

                                // Frame rate and video bitrate come from the parts after the size.
                                // For " 3122 kb/s", Substring(1, 5) gives "3122 ", which
                                // int.TryParse accepts with its trailing space.
                                for (int j = 3; j < args.Length; j++) {
                                    if (args[j].EndsWith (" tbr")) {
                                        //25 tbr
                                        double rate;
                                        // For " 25 tbr" the length equals the index of the
                                        // space, so "25 " is parsed. The trailing space is allowed
                                        // by NumberStyles.Number.
                                        if (double.TryParse (args[j].Substring (1, args[j].IndexOf (" ", 1)), NumberStyles.Number, StringUtils.USNumberFormatInfo, out rate)) {
                                            media.FrameRate = rate;
                                        }
                                    }
                                    else if (args[j].EndsWith ("/s")) {
                                        //3122 kb/s
                                        if (int.TryParse (args[j].Substring (1, args[j].IndexOf (" ", 1)), out i)) {
                                            media.VideoBitrate = i;
                                        }
                                    }
                                }
                            }
                            catch {
                            }
                        }
                        else if (output.Contains ("Audio: ")) {
                            //Audio: wmav2, 22050 Hz, stereo, 128 kb/s
                            try {
                                // Same leading-space layout as the video line: args[0] is the
                                // codec, and the later parts are recognized by their endings or
                                // exact text.
                                string audioOut = output.Substring (output.IndexOf ("Audio: ") + 6);
                                string[] args = audioOut.Split (',');
                                media.AudioCodec = args[0].Trim ();
                                int i;
                                // For "wmav2, 22050 Hz, stereo, 128 kb/s" this gives a sample rate
                                // of 22050, 2 channels and a bitrate of 128; channel layouts other
                                // than " stereo" or " mono" leave AudioChannels at 0.
                                for (int j = 1; j < args.Length; j++) {
                                    if (args[j].EndsWith ("Hz")) {
                                        if (int.TryParse (args[1].Substring (1, args[1].IndexOf (" ", 1)), out i)) {
                                            media.AudioSampleRate = i;
                                        }
                                    }
                                    else if (args[j].Equals (" stereo")) {
                                        media.AudioChannels = 2;
                                    }
                                    else if (args[j].Equals (" mono")) {
                                        media.AudioChannels = 1;
                                    }

                                    if (args[j].EndsWith ("/s")) {
                                        if (int.TryParse (args[j].Substring (1, args[j].IndexOf (" ", 1)), out i)) {
                                            media.AudioBitrate = i;
                                        }
                                    }
                                }
                            }
                            catch {
                            }
                        }
                    }
                }
            }
            catch {
            }
            finally {
                // Always stops the encoder, including when reading ended early on an error line. Once
                // stderr has closed the process may still be exiting, so it gets a moment first.
                process.WaitForExit (5000);
                if (!process.HasExited) {
                    process.Kill ();
                }
            }
            SetErrorMode (false);
            // Returns the partly filled object; Error is null unless one of the three error
            // phrases was seen.
            return media;
        }
        #endregion

        #region Old converter
        /// <summary>
        /// Converts a video to FLV format.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        /// <returns></returns>
        public static bool ConvertToFLV (string sourceFile, string destinationFile, ref bool canceled) {
            // An input already ending in .flv is copied instead of encoded, overwriting the
            // destination; if the copy throws, a full encode is done instead.
            if (sourceFile.EndsWith (".flv", StringComparison.CurrentCultureIgnoreCase)) {
                try {
                    File.Copy (sourceFile, destinationFile, true);
                    return true;
                }
                catch {
                }
            }

            bool success = false;

            SetErrorMode (true);
            // Fixed settings: FLV video at 700 kb/s and MP3 audio at 128 kb/s and 44100 Hz; -y
            // overwrites the destination.
            string arguments = "-i \"" + sourceFile + "\" -y -vcodec flv -b:v 700k -acodec libmp3lame -ab 128k -ar 44100 \"" + destinationFile + "\"";
            Process process = new Process ();
            try {
                process.StartInfo.FileName = FFMpegPath;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;//Let's us redirect output stream, so we can read which frame it is processing.
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.ErrorDialog = false;
                process.Start ();
                string output;
                while ((output = process.StandardError.ReadLine ()) != null) {
                    // The ref flag is read only when ffmpeg writes a line, so a cancel set from
                    // elsewhere takes effect at the next status line.
                    if (output.Trim().StartsWith("Error while decoding stream", StringComparison.CurrentCultureIgnoreCase) || canceled) {
                        //ERROR: Invalid Data found when processing input
                        process.Kill ();
                        SetErrorMode (false);
                        return false;
                    }
                }

                process.WaitForExit ();
                // Reached only after ffmpeg has exited on its own; any exception above leaves
                // success false.
                success = true;
            }
            catch {
            }

            // Kills a process left running after an exception in the block above.
            if (!process.HasExited) {
                process.Kill ();
            }
            SetErrorMode (false);
            // An exit without a non-empty destination file counts as a failure even when no error
            // phrase appeared.
            return success && File.Exists (destinationFile) && new FileInfo(destinationFile).Length > 0;
        }

        /// <summary>
        /// Converts the sound of a video to MP3.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        /// <returns></returns>
        public static bool ConvertToMP3 (string sourceFile, string destinationFile, ref bool canceled) {
            // Same copy shortcut as the FLV version, here for inputs already ending in .mp3.
            if (sourceFile.EndsWith (".mp3", StringComparison.CurrentCultureIgnoreCase)) {
                try {
                    File.Copy (sourceFile, destinationFile, true);
                    return true;
                }
                catch {
                }
            }

            bool success = false;

            SetErrorMode (true);
            // -vn drops the video, so only the audio track is encoded to MP3 with libmp3lame.
            string arguments = "-i \"" + sourceFile + "\" -y -vn -q:v 0 -acodec libmp3lame \"" + destinationFile + "\"";
            Process process = new Process ();
            try {
                process.StartInfo.FileName = FFMpegPath;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;//Let's us redirect output stream, so we can read which frame it is processing.
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.ErrorDialog = false;
                process.Start ();
                string output;
                while ((output = process.StandardError.ReadLine ()) != null) {
                    // As in the FLV version, the ref cancel flag is checked only when a new stderr
                    // line arrives.
                    if (output.Trim().StartsWith("Error while decoding stream", StringComparison.CurrentCultureIgnoreCase) || canceled) {
                        //ERROR: Invalid Data found when processing input
                        process.Kill ();
                        SetErrorMode (false);
                        return false;
                    }
                }
                process.WaitForExit ();
                success = true;
            }
            catch {
            }
            if (!process.HasExited) {
                process.Kill ();
            }
            SetErrorMode (false);
            return success && File.Exists (destinationFile) && new FileInfo (destinationFile).Length > 0;
        }

        #endregion

        /// <summary>
        /// Reference-counted wrapper: the first disable saves the current mode and sets every mode
        /// flag, nested disables only count, and the mode is restored when the count falls back to
        /// zero. With two overlapping conversions, the counter goes to 1 and saves the mode, then
        /// to 2 and does nothing; the first to finish takes it to 1 and keeps the mode, and the
        /// second takes it to 0 and restores it.
        /// </summary>
        static void SetErrorMode (bool disabled)
        {
            // kernel32 exists on Windows only; elsewhere there is no error mode to switch.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            lock (m_lock)
            {
                if (disabled)
                {
                    m_counter++;
                    if (m_counter < 2)
                    {
                        m_errorMode = SetErrorMode (-1);
                    }
                }
                else
                {
                    m_counter--;
                    if (m_counter < 1)
                    {
                        SetErrorMode (m_errorMode);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plain holder filled by GetMediaInfo from ffmpeg's input description. Times are in seconds,
    /// bitrates are the integers ffmpeg printed before "kb/s", and unparsed fields keep their
    /// defaults of 0, null or a 0 by 0 Size.
    /// </summary>
    public class MediaInfo {
        //Duration: 01:02:04.10, start: 0.000000, bitrate: 1183 kb/s
        public double Duration { get; set; }
        public double Start { get; set; }
        public int Bitrate { get; set; }

        //Stream #0.0: Video: msmpeg4v2, 320x240, 29.92 tb(r)
        //Stream #0.1: Audio: wmav2, 22050 Hz, stereo, 128 kb/s
        public string VideoCodec { get; set; }
        public string AudioCodec { get; set; }
        public int VideoBitrate { get; set; }
        public int AudioBitrate { get; set; }
        /// <summary>
        /// 2 for stereo, 1 for mono, otherwise 0.
        /// </summary>
        public int AudioChannels { get; set; }
        public Size VideoSize { get; set; }
        public double FrameRate { get; set; }
        public int AudioSampleRate { get; set; }
        /// <summary>
        /// Null unless GetMediaInfo met one of its error phrases.
        /// </summary>
        public string Error { get; set; }
    }

    /// <summary>
    /// Settings for Convert; ToString turns them into ffmpeg's argument list. The codec and
    /// parameter fields are inserted as written, so VideoParams and AudioParams may each hold
    /// several options.
    /// </summary>
    public class EncoderParams {
        private int _framerate = 0;
        private string _frameRateArgument = String.Empty;
        public string InputFile;
        /// <summary>
        /// Optional second input; when set, the output maps stream 0 of the main input and stream 0
        /// of this file.
        /// </summary>
        public string AudioFile;
        /// <summary>
        /// Seconds by which AudioFile is shifted through -itsoffset; ignored when zero or when no
        /// AudioFile is set.
        /// </summary>
        public double AudioOffset;
        /// <summary>
        /// Output length limit in seconds, passed as -t; zero or less means no limit.
        /// </summary>
        public double Duration = 0;
        public string OutputFile;

        public string VideoType = "FLV";
        public string VideoCodec = "flv";
        public string VideoParams = "-b:v 700k";
        public string AudioCodec = "libmp3lame";
        public string AudioBitrate = "128k";
        public string AudioRate = "44100";
        public string AudioParams = "-ac 2";

        /// <summary>
        /// Each set rebuilds the -r argument from the value; until the first set it is empty, so no
        /// -r is passed. Convert also uses a non-zero value to measure progress in frames.
        /// </summary>
        public int FrameRate {
            get { return _framerate; }
            set { _framerate = value; _frameRateArgument = "-r " + value; }
        }

        public bool ShowProgress = true;
        public bool ShowErrorDialog = true;
        /// <summary>
        /// Set by the caller to stop a running Convert, which checks it before each stderr line;
        /// Convert also writes it back when the progress form was canceled.
        /// </summary>
        public bool UserCanceled;

        public override string ToString() {
            string audioParams = string.Empty;
            string duration = string.Empty;

            // With AudioFile "a.wav" and AudioOffset 1.5 this gives -itsoffset 1.5 -i "a.wav"
            // -map 0:0 -map 1:0, placed after the main input so that the offset applies only to
            // the audio file.
            if (!string.IsNullOrEmpty(AudioFile)) {
                if (AudioOffset != 0) {
                    audioParams = "-itsoffset " + AudioOffset.ToString(StringUtils.USNumberFormatInfo) + " ";
                }

                audioParams += string.Format("-i \"{0}\"  -map 0:0 -map 1:0", AudioFile);
            }

            // A Duration of 30 adds -t 30 just before the output file, where it limits the
            // output's length.
            if (Duration > 0) {
                duration = "-t " + Duration.ToString(StringUtils.USNumberFormatInfo);
            }

			// {8} (the -r option) comes before the first -i, so it applies to the main input. With
			// the defaults this gives: -i "in" -y -vcodec flv -b:v 700k -acodec libmp3lame -ac 2 -ab
			// 128k -ar 44100 "out".
			string format = "{8} -i \"{0}\" {1} -y -vcodec {2} {3} -acodec {4} {9} -ab {5} -ar {6} {10} \"{7}\"";
			
            string arguments = string.Format(
				format,
				InputFile,
                audioParams,
                VideoCodec,
                VideoParams,
                AudioCodec,
                AudioBitrate,
                AudioRate,
                OutputFile,
                _frameRateArgument,
                AudioParams,
                duration);

            return arguments;
        }
    }
}
