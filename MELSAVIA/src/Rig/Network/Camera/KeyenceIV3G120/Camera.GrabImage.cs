/*
 * Moves a camera's newest matching bitmap out of its FTP drop folder into a target file.
 * GrabImagesOp is driven in order: Start deletes any old target, Run is polled until it returns
 * GrabPassed, and Stop clears the drop folder. Run returns CameraBusy until a move succeeds and
 * then keeps reporting GrabPassed. CameraUtils supplies the static helpers for picking the newest
 * file, waiting until a file can be opened and deleting a folder's files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Common;
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Camera.KeyenceIV3G120
{
    public class CameraUtils
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CameraUtils));

        /// <summary>
        /// Returns the first path whose creation time equals the latest one, because Array.IndexOf
        /// finds the first equal entry when times tie; an empty array makes Max throw, so callers
        /// pass at least one path.
        /// </summary>
        public static string GetLastCreationTimeCandidate(string[] picCandidates)
        {
            DateTime[] arrDateTime = picCandidates.Select(path => new FileInfo(path).CreationTime).ToArray();
            int maxIndex = Array.IndexOf(arrDateTime, arrDateTime.Max());
            return picCandidates[maxIndex];
        }

        /// <summary>
        /// Makes up to 10 tries with a 200 ms sleep before each, so it waits from about 200 ms up
        /// to about 2 s. It stops early once the file opens for reading. It returns silently either
        /// way and never tells the caller whether the file became readable, and a missing file
        /// returns at once.
        /// </summary>
        public static void WaitForImageCompleteOnDisk(string picturePath)
        {
            if (File.Exists(picturePath))
            {
                try
                {
                    for (int i = 0; i < 10; i++)
                    {
                        System.Threading.Thread.Sleep(200);

                        try
                        {
                            // The open throws IOException while another handle holds the file
                            // without read sharing; a successful open ends the loop and releases
                            // the handle immediately.
                            using (File.Open(picturePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) 
                            {
                                break;
                            }
                        }
                        catch (IOException)
                        {
                            log.Error("No accessing rihts! We will wait next iteration!");
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Error to wait for writing file to disk. Detail: " + ex.StackTrace);
                }
            }
        }

        public void CallTrigger()
        {
        }

        /// <summary>
        /// Only files directly in the folder are deleted; subfolders and their contents are left
        /// alone.
        /// </summary>
        public static void ClearDir(string path)
        {
            log.Debug("ClearDir(" + path + ") called!");
            ClearDir(Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly));
        }

        /// <summary>
        /// Read-only files and paths that no longer exist are skipped, and a failure on one file is
        /// logged at debug level only, so the remaining files are still tried.
        /// </summary>
        public static void ClearDir(string[] files)
        {
            foreach (string file in files)
            {
                if (File.Exists(file))
                {
                    try
                    {
                        if ((File.GetAttributes(file) & FileAttributes.ReadOnly) == 0)
                        {
                            File.Delete(file);
                            log.Debug("Deleted: " + file);
                        }
                        else
                        {
                            log.Debug("Insufficient permissions to delete: " + file);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Debug("Error deleting " + file + ": " + ex.Message);
                    }
                }
            }
        }

    }


    public class GrabImagesOp : IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(GrabImagesOp));
        private readonly Camera camera;
        private readonly string[] imgFileNames;
        private readonly String path;
        private readonly DateTime time;

        private bool grabImageDone;
        private bool grabPassed;
        private bool grabFailed;

        public override string ToString()
        {
            return string.Format("GrabImageOp()");
        }

        public GrabImagesOp(Camera camera, string[] imgFileNames
                , string path, DateTime time)
        {
            this.camera = camera;
            this.imgFileNames = imgFileNames;
            this.path = path;
            this.time = time;
        }

        /// <summary>
        /// The old target is deleted first because File.Move in Run throws when the destination
        /// already exists; a failed delete is only logged.
        /// </summary>
        public void Start()
        {
            grabImageDone = false;
            if (imgFileNames != null)
            {
                if (imgFileNames.Length > 0 && File.Exists(imgFileNames[0]))
                {
                    try
                    {
                        log.DebugFormat("Deleting destination image if exist, path: {0}", imgFileNames[0]);
                        File.Delete(imgFileNames[0]);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error deleting image / copy sample.bmp: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the newest matching camera image to the target file name.
        /// </summary>
        /// <returns>Event.GrabPassed, if the grab is finished, otherwise Event.CameraBusy
        /// </returns>
        public Event Run()
        {
            // With no target name the operation counts as passed at once and touches no files.
            if ((imgFileNames == null) || (imgFileNames.Length < 1) || (imgFileNames[0] == null))
            {
                return Event.GrabPassed;
            }
            if (!grabImageDone)
            {
                // Each camera has its own drop folder: the FTP source root, then the folder
                // prefix, then the camera index, ending in a backslash.
                string copySource = string.Format(@"{0}{1}{2}\",
                                Camera.FtpCameraSource,
                                Camera.PrefixCameraFolder,
                               camera.CameraIdx);

                // Doubled braces are format escapes for regex quantifiers. The name must end in
                // the camera-name prefix, the index, "_", up to five word characters, six digits,
                // "_", six digits and ".bmp" in any case. For index 1 with prefix P, both
                // "P1_123456_654321.bmp" and "P1_ab123456_654321.BMP" match. The prefix is
                // inserted unescaped, so it is read as regex syntax.
                string searchPattern = string.Format("^.*{0}{1}_[\\w]{{0,5}}[\\d]{{6}}_[\\d]{{6}}\\.(?i)bmp$",
                Camera.PrefixCameraName,
                camera.CameraIdx);

                string[] picCandidates = Directory.GetFiles(copySource, "*.bmp", SearchOption.TopDirectoryOnly);
                picCandidates = picCandidates.Where(pic => Regex.IsMatch(pic, searchPattern)).ToArray();
                if ((picCandidates != null) && (picCandidates.Length != 0))
                {
                    string newCandidate = CameraUtils.GetLastCreationTimeCandidate(picCandidates);
                    log.Debug("Run() in Cycle, newCandidate: " + newCandidate);
                    try
                    {
                        // Waiting first means the move is tried only after the writer has released
                        // the file or the waits have run out.
                        CameraUtils.WaitForImageCompleteOnDisk(newCandidate);
                        log.DebugFormat("Run() TRY newCandidate move to fileName:{0}", imgFileNames[0]);
                        File.Move(newCandidate, imgFileNames[0]);
                        log.DebugFormat("Run() newCandidate moved completly into new fileName:{0}", imgFileNames[0]);
                        grabImageDone = true;
                        grabPassed = true;
                        // Clearing the folder after the move removes older candidates, so the next
                        // grab cannot pick up a stale image.
                        CameraUtils.ClearDir(copySource);
                        return Event.GrabPassed;
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error (Event.Error) loading image: " + ex.Message);
                        grabFailed = true;
                        // A failed move reports CameraBusy and leaves grabImageDone false,
                        // so a later Run searches again.
                        return Event.CameraBusy;
                    }
                }
                else
                {
                    // No matching image yet; the caller is expected to call Run again.
                    return Event.CameraBusy;
                }             

            }
            else
            {
                // Once a move has succeeded, further Run calls report GrabPassed without searching
                // the folder again.
                if (grabImageDone == true)
                {
                    return Event.GrabPassed;
                }
                else
                {
                    return Event.CameraBusy;
                }
            }
        }

        public void Stop()
        {
            // In simulator mode the drop folder is never cleared here; otherwise it is cleared
            // only after a successful grab, so files remain after a failed or unfinished one.
            if (camera.CameraCfg.DebugLevel == DebugMode.SimulatorMode)
                return;

            if (this.grabImageDone == true)
            {
                string copySource = string.Format(@"{0}{1}{2}\",
                                Camera.FtpCameraSource,
                                Camera.PrefixCameraFolder,
                               camera.CameraIdx);

                CameraUtils.ClearDir(copySource);
            }

        }
    }
}
