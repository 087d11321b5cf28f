/*
 * Copies a file from a web or file URI to a local path on a background task, reporting progress
 * through an observable of DownloadState. Data is read in 4096-byte chunks into a sibling ".tmp"
 * file, and an existing target is deleted and replaced by a move only after the whole copy
 * succeeds. Web requests go through WebDownload, which carries the shared cookie container and the
 * timeout. The task returns true on success and false otherwise, and the state stream is completed
 * on every path.
 */
using System;
using System.IO;
using System.Net;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Lorvalor.Client.Common.Interfaces;


namespace Lorvalor.Client.Common.Shared.Networking {
    public class FileDownloader {
        public INiceLogger Logger { get; private set; }
        private readonly CookieContainer _cookieContainer;
        private const int downloadBufferSize = 4096;
        private Object _lockObject;
        private Boolean isDownloading;

        public FileDownloader(CookieContainer cookieContainer, INiceLogger logger) {
            _cookieContainer = cookieContainer;
            _lockObject = new object();
            isDownloading = false;
            Logger = logger;
        }

        /// <summary>
        /// The Synchronized lock covers only the scheduling of the task, because the method returns
        /// as soon as the task starts; the copy itself is serialized by _lockObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public DownloadResult<bool> Download(Uri source, Uri target, ICredentials creds, string md5 = null, int timeout = 25000) {
            // No expected size is passed; the web path fills it from Content-Length, and the file
            // path leaves it null.
            return Download(source, target, creds, null , md5, timeout);
        }

        /// <summary>
        /// Downloads a file and checks its size
        /// </summary>
        /// <param name="source">Source File</param>
        /// <param name="target">Target File</param>
        /// <param name="creds">Auth creds</param>
        /// <param name="bytesTotal">Bytes total.</param>
        /// <param name="md5">File MD5 (optional)</param>
        /// <param name="timeout">Operation Timeout</param>
        /// <returns><c>true</c> if the downloading was successfull; <c>false</c> otherwise</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private DownloadResult<bool> Download(Uri source, Uri target, ICredentials creds, long? bytesTotal, string md5 = null, int timeout = 45000) {
            // A Subject does not replay, so states emitted before a caller subscribes to State are
            // not seen by that caller.
            Subject<DownloadState> subj = new Subject<DownloadState>();
            return new DownloadResult<bool>(Task.Factory.StartNew(() => {
                //Make sure we have propper source and target (check for NULL Uris)
                if (source != null && target != null) {
                    // The lock is held across the entire copy, so another call's task blocks here
                    // until the running one has finished and reset isDownloading.
                    lock (_lockObject) {
                        if (isDownloading == false) { //Make sure only one download is running at a time
                            //Try to download using Uris
                            isDownloading = true;
                            bool retVal = false;
                            try {
                                // Marks the start of the whole operation, including directory
                                // creation, for the final log line.
                                var startTime = DateTime.Now;
                                //Create diretory for file (This is, because windows does not create automatically directory for file copy target)
                                Directory.CreateDirectory(Path.GetDirectoryName(target.LocalPath));
                                //Info
                                Logger?.Info(this, String.Concat("Download started: ",HttpUtility.UrlDecode(source.Segments[source.Segments.Length - 1]), bytesTotal.HasValue ? (" (" + (bytesTotal / 1024) + " kb)") : ""));
                                //Download operation start time

                                var subStartTime = DateTime.Now;

                                //Get the destination temp path
                                Uri targetTmpUri = new Uri(target.LocalPath + ".tmp");
                                //Determine if the file is located on local disk or a network and use proper download op (WebClient or filesystem copy)
                                if (source.IsFile == false) {
                                    //Download Web

                                    WebDownload downloader = new WebDownload(_cookieContainer);
                                    downloader.Timeout = timeout;
                                    downloader.Credentials = creds;
                                    
                                    //Get stream and download source
                                    using (Stream webstream = downloader.OpenRead(source)) {
                                        //Open filestream to save the content
                                        using (FileStream filestream = new FileStream(targetTmpUri.LocalPath, FileMode.Create)) {
                                            // A failure while reading the headers is only logged,
                                            // and the copy continues with bytesTotal as it was.
                                            try {
                                                // The headers are available only because OpenRead
                                                // has already received the response.
                                                if (downloader.ResponseHeaders != null) {
                                                    if (downloader.ResponseHeaders["ETag"] != null)
                                                        md5 = downloader.ResponseHeaders["ETag"];
                                                    // For example, Content-Length 10240 sets bytesTotal
                                                    // to 10240, which drives PercentDone, the length
                                                    // check and the "10 kb" log text.
                                                    if (downloader.ResponseHeaders["Content-Length"] != null)
                                                        bytesTotal = Int64.Parse(downloader.ResponseHeaders["Content-Length"]);
                                                }
                                            }
                                            catch (Exception e) {
                                                Logger?.Warning(this, e, "Chyba pri zjistovani velikosti souboru / E-Tagu");
                                            }
                                            //Set the timeout of the stream
                                            webstream.ReadTimeout = timeout;

                                            //Now download the data in chunks (in buffer 4 kb at a time)
                                            int bytesRead = -1;
                                            byte[] buff = new byte[downloadBufferSize];
                                            // bytesRead starts at -1 so the loop runs at least
                                            // once, and it stops when Read returns 0 at end of
                                            // stream; that final pass writes nothing but still
                                            // emits a state whose DownloadedBytes is 0.
                                            while (bytesRead != 0) {
                                                bytesRead = webstream.Read(buff, 0, downloadBufferSize);
                                                filestream.Write(buff, 0, bytesRead);
                                                // Position is the running total; with bytesTotal
                                                // 10000, chunks of 4096, 4096 and 1808 reach 10000,
                                                // or 100 percent.
                                                subj.OnNext(new DownloadState(bytesTotal, bytesRead, filestream.Position, DateTime.Now - subStartTime));
                                            }
                                            //A truncated download must not replace the target
                                            if (bytesTotal.HasValue && filestream.Position != bytesTotal.Value)
                                                throw new IOException("Downloaded " + filestream.Position + " of " + bytesTotal + " bytes.");
                                            // Emitted only after the length check passes; on
                                            // failure, observers get OnCompleted without a
                                            // finished state.
                                            subj.OnNext(new DownloadFinishedState());
                                        }
                                    }
                                } else {
                                    //Downloading via file
                                    using (FileStream sourceStream = new FileStream(source.LocalPath, FileMode.Open, FileAccess.Read)) {
                                        //Open filestream to save the content
                                        using (FileStream targetStream = new FileStream(targetTmpUri.LocalPath, FileMode.Create)) {
                                            int bytesRead = -1;
                                            byte[] buff = new byte[downloadBufferSize];
                                            // The local copy has no length check, and when called
                                            // through the public overload bytesTotal stays null,
                                            // so PercentDone is null throughout.
                                            while (bytesRead != 0) {
                                                bytesRead = sourceStream.Read(buff, 0, downloadBufferSize);
                                                targetStream.Write(buff, 0, bytesRead);
                                                subj.OnNext(new DownloadState(bytesTotal, bytesRead, targetStream.Position, DateTime.Now - subStartTime));
                                            }
                                            subj.OnNext(new DownloadFinishedState());
                                        }
                                    }

                                }
                                //Pokud target existuje, smaz
                                if (File.Exists(target.LocalPath))
                                    File.Delete(target.LocalPath);

                                //Presun docasny soubor na cil
                                File.Move(targetTmpUri.LocalPath, target.LocalPath);

                                //Final logging
                                if (Logger != null) {
                                    var timeElapsed = DateTime.Now - startTime;
                                    // A null bytesTotal divides to null and concatenates as empty
                                    // text.
                                    Logger.Info(this, "Download finished: " + HttpUtility.UrlDecode(source.Segments[source.Segments.Length - 1]) + " (" + bytesTotal / 1024 + " kb, " + timeElapsed + ")");
                                }

                                // Reached only after the copy, the delete and the move have all
                                // succeeded.
                                retVal = true;
                            }
                            catch (System.Net.WebException wex) {
                                Logger?.Warning(this, wex, "Downloading failed.");
                            }
                            catch (Exception ex) {
                                // Any failure, including the length mismatch, is only logged, so
                                // the caller sees it only as a false result.
                                Logger?.Warning(this, ex, "Downloading failed.");
                            }
                            finally {
                                // Runs for success and failure alike, releasing the busy flag and
                                // ending the state stream before the result is returned.
                                isDownloading = false;
                                subj.OnCompleted();
                            }
                            isDownloading = false;
                            return retVal;
                        }
                        // Reached when isDownloading is already set while this thread holds the
                        // lock; control then falls through to complete the stream and return
                        // false.
                        Logger?.Error(this, "Pokus o download v dobe kdy uz jiny probiha.");
                    }
                }
                // Also reached when the source or the target is null, so observers are never left
                // waiting.
                subj.OnCompleted();
                return false;
            }), subj);
        }
    }
}
