/*
 * Builds one self-contained movie from a project folder by zipping the folder's files in memory
 * and embedding the zip into the runtime Main.swf, then writing the result to the output path.
 * CreateSwf drives the process through PackageFiles, which walks every file below the folder. Each
 * .flv file either goes to a side resources folder or is handed to writeToZip. writeToZip asks
 * handleFile for the bytes to store (raw data, a converted video movie or an audio movie) and
 * writes a zip entry whose extra data carries a checksum. With overwrite set, zipped source files
 * are deleted and emptied top-level folders are removed.
 */
using System;
using System.IO;
using System.Text;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using Belnotro.DesignCenter.Utils.Flash;
using Belnotro.UIComponents.View;
using System.Diagnostics;
using System.Windows.Forms;

namespace Belnotro.DesignCenter.Utils.Flash
{
	public class SingleSwf
	{
        public static bool CreateSwf(string path, string outputswf, bool includeFLV, bool overwrite)
		{
			string sMainSwf = Path.Combine(Path.Combine(FileManager.Current.ExecutionDirectory, "Runtime"), "Main.swf");
            string sSwf = outputswf;

            string flvPath = null;

            // When videos are not embedded, .flv files go to a resources folder beside the output,
            // e.g. output C:\out\movie.swf gives C:\out\resources; a null path makes PackageFiles
            // zip the videos instead.
            if (!includeFLV)
            {
                flvPath = Path.GetDirectoryName(outputswf);
                flvPath = Path.Combine(flvPath, "resources");
            }

            byte[] bPackage = PackageFiles(path, flvPath, overwrite);

            // If package was packed to output, should clear the cached data for directories
            if (overwrite)
            {
                // Runs after packaging has deleted each zipped file; only top-level folders are
                // checked, and one counts as empty when no file remains anywhere beneath it.
                foreach (string dir in Directory.GetDirectories(path))
                {
                    if (Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories).Length == 0)
                    {
                        Directory.Delete(dir, true);
                    }
                }
            }

            SwfFile sFile = new SwfFile(sMainSwf);
            // The zip package is embedded into the runtime Main.swf to give one self-contained
            // movie.
            byte[] sData = sFile.ReplaceBinary(bPackage);
            File.WriteAllBytes(sSwf, sData);

            return true;
		}
		
		private static byte[] PackageFiles(string pathToDirectoryToZip,string flvOutput, bool overwrite)
		{
			try
			{
				using(MemoryStream outputMemoryStream = new MemoryStream())
				{
					using(ZipOutputStream zipOutputStream = new ZipOutputStream(outputMemoryStream))
					{
						zipOutputStream.SetLevel(9);
						byte[] buffer = null;
						DirectoryInfo rootDir = new DirectoryInfo(pathToDirectoryToZip);
						
						foreach (FileInfo fi in rootDir.GetFiles("*.*",SearchOption.AllDirectories))
						{
                            // The extension is lowercased here, so .FLV also counts; with
                            // overwrite set, videos are neither copied nor deleted and stay where
                            // they are.
                            if (flvOutput != null && fi.Extension.ToLower() == ".flv")
                            {
                                //create video folder
                                if(!Directory.Exists(flvOutput))
                                {
                                    Directory.CreateDirectory(flvOutput);
                                }
                                
                                //copy if we aren't overwriting
                                if(!overwrite)
                                {
                                    File.Copy(fi.FullName,Path.Combine(flvOutput,fi.Name), true);
                                }
                            }
                            else
                            {
                                //add to zip
                                ZipEntry newEntry = writeToZip(zipOutputStream,ref buffer,fi, fi.Directory.FullName.Substring(rootDir.FullName.Length));
                                // Only files that actually got an entry are deleted; files that
                                // handleFile rejected stay on disk.
                                if (newEntry != null)
                                {
                                    //delete if we are overwriting
                                    if(overwrite)
                                    {
                                        File.Delete(fi.FullName);
                                    }
                                }
                            }
						}

						zipOutputStream.Finish();
						zipOutputStream.Close();

						return outputMemoryStream.ToArray();
					}
				}
			}
			catch (Exception ex)
			{
				Console.Write(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Returns the bytes to store, or null to leave the file out. At the root only course.xml
		/// is kept; other files must sit in a folder whose lowercased relative path starts with one
		/// of the listed names, so skins\default is kept and temp is dropped.
		/// </summary>
		private static byte[] handleFile(FileInfo fi, string dirName)
		{
            dirName = dirName.ToLower();
            if(dirName == string.Empty && fi.Name.ToLower() != "course.xml")
            {
                return null;
            }
            if (!dirName.StartsWith("components") &&
                !dirName.StartsWith("effects") &&
                !dirName.StartsWith("resources") &&
                !dirName.StartsWith("skins") &&
                !dirName.StartsWith("xml") &&
                !dirName.StartsWith("modules") &&
                !dirName.StartsWith("transitions") &&
                dirName != "" &&
                !dirName.StartsWith("fonts")
                )
            {
                return null;
            }
			byte[] buffer = null;
						
			if(fi.Extension==".flv"){
				//We are going to shell out to ffmpeg and generate a swf.
				Process p = new Process();
			    p.StartInfo.FileName = Path.Combine(Application.StartupPath, "ffmpeg.exe");
				// The converter reads the video and writes an swf-format movie at 24 frames per
				// second to standard output, copying the audio stream unchanged.
				p.StartInfo.Arguments = string.Format("-i \"{0}\" -vcodec flv -acodec copy -r 24 -f swf -", fi.FullName); 
				p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.UseShellExecute=false;
				p.StartInfo.RedirectStandardOutput = true;
				p.StartInfo.RedirectStandardError = true;
				p.StartInfo.RedirectStandardInput = true;
				p.StartInfo.StandardOutputEncoding = new BinaryEncoding();
				p.Start();
				// Standard error is drained asynchronously into an empty handler so the child is
				// not left writing to an unread pipe while stdout is being read.
				p.ErrorDataReceived += delegate { };
				p.BeginErrorReadLine();
			

				//It is much easier to just read in the output stream to a string. FFMpeg' stderr is taken
				//care of with the RedirectStandardError setting above
				string ret = p.StandardOutput.ReadToEnd();
				
				//We can use the Encoding class to get at the raw underlying bytes
				Encoding enc = p.StartInfo.StandardOutputEncoding;
				// The same encoding object turns the string back into bytes; WaitForExit comes
				// after ReadToEnd, which returns once the process closes its output.
				byte[] bFlvResult = enc.GetBytes(ret);
				p.WaitForExit();

				//convert it to a flv swf
                SwfFile sFile = new SwfFile(bFlvResult);
                byte[] bFinal = sFile.AddHeader();
				return bFinal;
			
			} else if(fi.Extension.ToLower() == ".mp3") {
				SwfFile mSwf = new SwfFile(SwfResources.AudioSWF);
				byte[] bAudioPackage = mSwf.ReplaceAudio(fi.FullName);
				return bAudioPackage;
			}
			else{
				buffer =File.ReadAllBytes(fi.FullName);
				return buffer;
			}
		}

		private static ZipEntry writeToZip(ZipOutputStream zipOutputStream, ref byte[] buffer, FileInfo fi, string dirName)
		{
            // Trims the leading separator so entry names are relative, e.g. \skins becomes skins;
            // files at the root keep an empty folder name and are stored under their bare name.
            if (dirName.StartsWith(@"\\"))
            {
                dirName = dirName.Substring(2);
            } else if(dirName.StartsWith(@"\") || dirName.StartsWith("/"))
            {
                dirName = dirName.Substring(1);
            }
            buffer = handleFile(fi, dirName);

            // Returning null tells PackageFiles that no entry was written, so the source is not
            // deleted.
            if (buffer == null)
            {
                return null;
            }

			// Do Adler32 checksum
			Adler32 zipSwfChecksum = new Adler32();
			zipSwfChecksum.Update(buffer);
            byte[] crc = BitConverter.GetBytes((uint)zipSwfChecksum.Value);
			
			// Create file signature
			byte[] signature = BitConverter.GetBytes((uint)0xDADA0004); 

			// Merge signature and checksum
			byte[] merge = new byte[signature.Length + crc.Length];
			// The eight-byte extra field holds the four header bytes set below followed by the
			// four checksum bytes; signature is used only for its length.
			merge[0] = 0xDA; //tag id
			merge[1] = 0xDA; // tag id
			merge[2] = 0x04; // minimum tag length
			merge[3] = 0x00; // minimum tag length
			for (int i=0; i<crc.Length; i++)
			{
				merge[i+signature.Length] = crc[i];
			}
			//Write Zip file with checksum - for .swf zip purposes (see http://www.swfzip.com for details)
			ZipEntry swfZip = new ZipEntry(Path.Combine(dirName,fi.Name).Replace("\\","/"));
			
			swfZip.ExtraData = merge;
			
			// add file to zip
            zipOutputStream.PutNextEntry(swfZip);
            zipOutputStream.Write(buffer, 0, buffer.Length);
            return swfZip;
		}
        
    }
}
