using System;
using System.IO;

using ImageProcessing;
using TaldeVel;
using SoftwarePatterns;

namespace ImageConversion
{
	/// <summary>
	/// Summary description for RawImportFilter.
	/// This filter is a basic image importer for 8-bit grayvalue .raw files.  The file should have
	/// x * y resolution, with 8-bits per pixel.  We will attempt to load from a .raw file, directly
	/// into a LMS image container.  
	/// </summary>
    public class RawImportFilter : ImageFilter, IDisposable
    {
        private FileStream m_file;
        BinaryReader m_reader;
        double m_ManagedProgressStep = 1.0;  // increment per channel
        double m_ManagedProgress;
        ITSubjectEntry<double> m_progressDisplay; // progress bar display or null
		public RawImportFilter():base()
		{
		}
        /// <summary>
        /// Without a progress display, no progress is reported.
        /// </summary>
        public void Load(IImage outputImage, string filename)
        {
            Load(outputImage, filename, null);
        }
        public void Load(IImage outputImage, string filename, ITSubjectEntry<double> progressDisplay)
        {
            // The file, reader and progress state live in fields, so concurrent loads on one
            // instance would share them.
            m_progressDisplay = progressDisplay; 
            DMImageDescription imageDesc = outputImage.GetImageDescription();
            // here we compute the size of a single frame in bytes
            ulong frameOffset = imageDesc.GetDimDescription(EDimIdentifier.Y).NumberOfElements *
            imageDesc.GetDimDescription(EDimIdentifier.Y).MemoryIncrement.BytesInc;
            // determine the number of frames to read
            ulong numFrames = 1;
            // Only a third dimension supplies a frame count; a two-dimensional image is read as
            // one frame.
            if (imageDesc.NumberOfDimensions > 2) numFrames = imageDesc.GetDimDescription(2).NumberOfElements;
            // reset progress
            m_ManagedProgress = 0;
            // Each frame adds an equal share, e.g. 4 frames give a step of 0.25.
            m_ManagedProgressStep = 1.0 / numFrames;

            if (m_progressDisplay != null)
            {
                m_progressDisplay.Set(0);  // initial progress
                SubjectManager.Update();    // dispatch to progress display
            }
            // try to carry out the transfer, in a try/finally block to allow use of using()
            try
            {
                // open file and create binary reader
                OpenFile(filename);
                for (ulong index = 0; index < numFrames; index++)
                {
                    // The reader moves forward sequentially, so the offset only chooses where in
                    // image memory this frame lands, e.g. frame 2 of 1000-byte frames starts at
                    // byte 2000.
                    LoadFrame(outputImage, index * frameOffset, (int)frameOffset);
                    // increment progress and update display once per channel
                    if (m_progressDisplay != null)
                    {
                        m_ManagedProgress += m_ManagedProgressStep;
                        // Rounds to two decimals, e.g. after 1 of 3 frames 0.3333 becomes
                        // (int)(33.33 + 0.5) / 100 = 0.33.
                        m_progressDisplay.Set(((int)(m_ManagedProgress * 100 + 0.5))/100.0 );
                        SubjectManager.Update();    // dispatch to progress display
                    }
                }
            }
            finally
            {
                // Runs even when reading throws, so the display always ends at 1.0 and the file is
                // always closed.
                if (m_progressDisplay != null)
                {
                    m_progressDisplay.Set(1.0);  // finish progress
                    SubjectManager.Update();    // dispatch to progress display
                }
                // dump the file
                CloseFile();
            }
        }
        public void Load32bitFloat(IImage outputImage, string filename)
        {
            Load32bitFloat(outputImage, filename, null);
        }

        public void Load32bitFloat(IImage outputImage, string filename, ITSubjectEntry<double> progressDisplay)
        {
            m_progressDisplay = progressDisplay;
            // Here a frame is four bytes per pixel, e.g. 512 × 512 pixels take 1,048,576 bytes.
            DMImageDescription imageDesc = outputImage.GetImageDescription();
            // here we compute the size of a single frame in bytes
            ulong frameOffset = imageDesc.GetDimDescription(EDimIdentifier.X).NumberOfElements *
                imageDesc.GetDimDescription(EDimIdentifier.Y).NumberOfElements * 4;
            // determine the number of frames to read
            ulong numFrames = 1;
            if (imageDesc.NumberOfDimensions > 2) numFrames = imageDesc.GetDimDescription(2).NumberOfElements;
            // reset progress
            m_ManagedProgress = 0;
            m_ManagedProgressStep = 1.0 / numFrames;

            if (m_progressDisplay != null)
            {
                m_progressDisplay.Set(0);  // initial progress
                SubjectManager.Update();    // dispatch to progress display
            }
            // try to carry out the transfer, in a try/finally block to allow use of using()
            try
            {
                // open file and create binary reader
                OpenFile(filename);
                for (ulong index = 0; index < numFrames; index++)
                {
                    LoadFrame32bitFloat(outputImage, (int)(index * imageDesc.GetDimDescription(EDimIdentifier.Y).NumberOfElements *
                        imageDesc.GetDimDescription(EDimIdentifier.Y).MemoryIncrement.BytesInc), (int)frameOffset);
                    // increment progress and update display once per channel
                    if (m_progressDisplay != null)
                    {
                        m_ManagedProgress += m_ManagedProgressStep;
                        m_progressDisplay.Set(((int)(m_ManagedProgress * 100 + 0.5))/100.0 );
                        SubjectManager.Update();    // dispatch to progress display
                    }
                }
            }
            finally
            {
                if (m_progressDisplay != null)
                {
                    m_progressDisplay.Set(1.0);  // finish progress
                    SubjectManager.Update();    // dispatch to progress display
                }
                // dump the file
                CloseFile();
            }
        }

        /// <summary>
        /// open file and create binary reader
        /// </summary>
        /// <param name="filename"></param>
        private void OpenFile(string filename)
        {
            // FileMode.Open throws if the file does not exist; the finally block in the caller
            // then has nothing to close, since both fields are still null.
            m_file = new FileStream(filename, FileMode.Open, FileAccess.Read);
            m_reader = new BinaryReader(m_file);
        }
        /// <summary>
        /// dump the file and binary reader
        /// </summary>
        private void CloseFile()
        {
            // Null checks let this run after a failed open and again from Dispose without error.
            if (m_reader != null)
            {
                m_reader.Close();
                m_reader = null;
            }
            if (m_file != null)
            {
                m_file.Close();
                m_file = null;
            }
        }

        /// <summary>
        /// Loads a z frame for an 8-bit raw image file.  There is an implicit assumption in
        /// this method that bits per channel is 8.
        /// </summary>
        /// <param name="outputImage"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        private unsafe void LoadFrame(IImage outputImage, ulong offset, int length)
        {
            // ReadBytes returns fewer bytes at end of file, so a short file fills only part of the
            // frame.
            byte[] buffer = m_reader.ReadBytes(length);
            using (MemoryAccess access = outputImage.GetMemory(false))
            {
                // Each frame is copied byte for byte, starting offset bytes past the start of the
                // image memory.
                byte* memory = (byte*)(access.GetMemoryPtr()) + (uint)offset;
                for (int index = 0; index < buffer.Length; index++)
                {
                    *memory++ = buffer[index];
                }
            }
        }
        private unsafe void LoadFrame32bitFloat(IImage outputImage, int offset, int length)
        {
            uint bitsPerChannel = outputImage.GetImageDescription().GetChannelDescription(0).Resolution;
            using (MemoryAccess access = outputImage.GetMemory(false))
            {
                if (bitsPerChannel == 8)
                {
                    float value;
                    byte* memory = (byte*)access.GetMemoryPtr() + offset;
                    for (int index = 0; index < length / 4; index++)
                    {
                        value = Math.Min(m_reader.ReadSingle(), 255);
                        *memory++ = (byte)value;
                    }
                }
                else if (bitsPerChannel == 12 || bitsPerChannel == 16)
                {
                    float value, maxvalue;
                    if (bitsPerChannel == 12) maxvalue = 4095f; else maxvalue = 65535.0f;

                    short* memory = (short*)((byte*)access.GetMemoryPtr() + offset);
                    for (int index = 0; index < length / 4; index++)
                    {
                        value = Math.Min(m_reader.ReadSingle(), maxvalue);
                        *memory++ = (short)(ushort)value;
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Closes any file left open; does nothing when none is.
        /// </summary>
        public void Dispose()
        {
            CloseFile();
        }

        #endregion
    }
}
