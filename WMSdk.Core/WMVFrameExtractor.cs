using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace WMSdk.Core
{
    /// <summary>
    /// Contains methods for extracting frames as images from files in Windows Media Video (WMV, ASF) format.
    /// </summary>
    public class WMVFrameExtractor :
        IWMStatusCallback, IWMReaderAllocatorEx, INSSBuffer, IDisposable
    {
        #region fields

        /// <summary>
        /// Path of the open file; Init opens it a second time through a metadata editor to read
        /// header attributes.
        /// </summary>
        private string filename;

        /// <summary>
        /// Null until OpenFileName and again after Dispose; every public method except OpenFileName
        /// throws FileNotOpenException while it is null.
        /// </summary>
        private IWMSyncReader reader;
        private WMVIDEOINFOHEADER videoInfoHeader;
        private BITMAPINFOHEADER bitmapInfoHeader;

        private WM_MEDIA_TYPE mediaType;

        private ushort[] StreamNumbers;
        private WMT_STREAM_SELECTION[] StreamSelections;
        private FrameState flag;

        private uint sampleBufferlength;
        /// <summary>
        /// This single buffer receives every decoded video sample, because the object hands itself
        /// to the reader as the sample buffer.
        /// </summary>
        private IntPtr bitmapBuffer = IntPtr.Zero;

        private uint totalOutputsCount;

        private uint videoOutputNumber;
        private uint audioOutputNumber;

        private ushort selectedVideoStream;
        private ushort selectedAudioStream;

        /// <summary>
        /// Both duration values are in 100-nanosecond units; the Ms field is the same length
        /// divided by 10,000.
        /// </summary>
        private ulong totalDuration;
        private ulong totalDurationInMs;

        private ulong totalFrames;

        private ulong positionFr;
        private ulong positionMs;

        private MovieInfoClass movieInfo;

        private int percent;

        #endregion

        #region R/O props

        public ulong PositionMs
        {
            get { return positionMs; }
        }

        public ulong PositionFr
        {
            get { return positionFr; }
        }

        #endregion

        #region Convenient methods

        /// <summary>
        /// Sets up the allocator for an uncompressed video stream, and sets up the display surface.
        /// </summary>
        protected void Init()
        {
            // Retrieve total outputs count.
            reader.GetOutputCount(out totalOutputsCount);

            // Both arrays are indexed by output number and passed together to SetStreamsSelected.
            StreamNumbers = new ushort[totalOutputsCount];
            StreamSelections = new WMT_STREAM_SELECTION[totalOutputsCount];

            IntPtr formatType;

            // Enumerate the media formats and create the renderer.
            for (uint i = 0; i < totalOutputsCount; i++)
            {
                IWMOutputMediaProps props; // Temporary variable.
                uint propsSize = 0;
                reader.GetOutputProps(i, out props);

                // Calculate the size of the media type.
                props.GetMediaType(IntPtr.Zero, ref propsSize);

                // Allocate the format based on the calculated size.
                formatType = Marshal.AllocCoTaskMem((int)propsSize);

                // Get the media type.
                props.GetMediaType(formatType, ref propsSize);

                // The field keeps the video output's type, which setPixelFormat reads.
                WM_MEDIA_TYPE mediaType = (WM_MEDIA_TYPE)Marshal.PtrToStructure(formatType, typeof(WM_MEDIA_TYPE));
                // Find output for the media type.

                // Retrieve the stream number associated with this output number.
                ushort streamNumber;
                reader.GetStreamNumberForOutput(i, out streamNumber);
                StreamNumbers[i] = streamNumber;

                // If there is more than one video output, the last one enumerated becomes the
                // output that is read.
                if (mediaType.majortype == MediaTypes.WMMEDIATYPE_Video)
                {
                    videoOutputNumber = i;
                    selectedVideoStream = streamNumber;
                    this.mediaType = mediaType;
                    StreamSelections[i] = WMT_STREAM_SELECTION.WMT_ON;

                    // If the media major type is video.
                    if (mediaType.formattype == MediaTypes.WMFORMAT_VideoInfo) // VideoInfoHeader type.
                    {
                        videoInfoHeader = new WMVIDEOINFOHEADER();

                        // Marshal. Get the format information, and set the display window accordingly.
                        videoInfoHeader = (WMVIDEOINFOHEADER)Marshal.PtrToStructure(mediaType.pbFormat, typeof(WMVIDEOINFOHEADER));
                        bitmapInfoHeader = videoInfoHeader.bmiHeader;
                    }
                    else
                    {
                        // Only WMFORMAT_VideoInfo headers are handled; any other video format
                        // makes Init and therefore OpenFileName fail.
                        Marshal.FreeCoTaskMem(formatType);
                        Marshal.ReleaseComObject(props);
                        throw new Exception(string.Format("The media type format with guid '{0}' isn't able to process.", mediaType.formattype));
                    }
                }
                else if (mediaType.majortype == MediaTypes.WMMEDIATYPE_Audio)
                {
                    audioOutputNumber = i;

                    // Audio is switched off, so GetNextSample only ever yields video samples.
                    StreamSelections[i] = WMT_STREAM_SELECTION.WMT_OFF;
                    reader.GetStreamNumberForOutput(audioOutputNumber, out selectedAudioStream);
                }

                // Free memory.
                Marshal.FreeCoTaskMem(formatType);
                Marshal.ReleaseComObject(props);
                props = null;
            }

            // False makes the reader deliver decompressed output samples rather than the
            // compressed stream data, which GetCurrentFrame needs as raw pixels.
            reader.SetReadStreamSamples(selectedVideoStream, false);
            // Stream selection has to be set before the first GetNextSample call.
            reader.SetStreamsSelected((ushort)totalOutputsCount, StreamNumbers, StreamSelections);

            // Specify that the reader must deliver durations with all samples.
            reader.SetOutputSetting(videoOutputNumber,
                "VideoSampleDurations",
                WMT_ATTR_DATATYPE.WMT_TYPE_BOOL,
                Encoding.ASCII.GetBytes("TRUE\0"),
                4);

            // Header attributes are read through a separate editor on the same file, which is
            // closed again before Init continues.
            IWMMetadataEditor editor = Functions.CreateEditor();
            editor.Open(filename);
            IWMHeaderInfo3 headerInfo = (IWMHeaderInfo3)editor;

            // try get total fileds number.
            tryGetLongAttribute(headerInfo, "NumberOfFrames", 0, out totalFrames);

            // try get total duration.
            if (tryGetLongAttribute(headerInfo, "Duration", 0, out totalDuration))
            {
                // For example, a Duration of 600,000,000 gives 60,000 ms.
                totalDurationInMs = totalDuration / 10000;
            }
            else
            {
                // A file whose header lacks a Duration attribute cannot be opened.
                editor.Close();
                Marshal.ReleaseComObject(editor);
                throw new AbsentDurationException();
            }

            editor.Close();
            Marshal.ReleaseComObject(headerInfo);
            Marshal.ReleaseComObject(editor);

            // Only uncompressed RGB video is permitted. The source format must be RGB24, RGB32, or 16-bit RGB.
            // Get the maximum buffer size required for uncompressed RGB.
            reader.GetMaxOutputSampleSize(videoOutputNumber, out sampleBufferlength);

            // Allocate a buffer to hold the sample.
            bitmapBuffer = Marshal.AllocCoTaskMem((int)sampleBufferlength);

            // From here on the reader asks this object for output buffers, and AllocateForOutputEx
            // returns this object, so decoded frames land in bitmapBuffer.
            IWMSyncReader2 syncReader2 = (IWMSyncReader2)reader;
            syncReader2.SetAllocateForOutput(videoOutputNumber, this);

            // setup MovieInfo
            movieInfo = new MovieInfoClass();
            movieInfo.Width = bitmapInfoHeader.biWidth;
            movieInfo.Height = bitmapInfoHeader.biHeight;
            movieInfo.Duration = totalDurationInMs;
            // AvgTimePerFrame is in 100-nanosecond units; a zero value gives 0 instead of dividing
            // by zero. With 400,000 (40 ms per frame) this yields 25.
            movieInfo.FrameRate = videoInfoHeader.AvgTimePerFrame == 0 ? 0 : 10000000.0 / videoInfoHeader.AvgTimePerFrame;

            if (totalFrames != 0)
            { // Attribute NumberOfFrames defined in the stream.
                movieInfo.TotalFrames = totalFrames;
            }
            else
            { // Attribute NumberOfFrames isn't defined in the stream, total frames will be calucated manually.
                // Estimate from duration and frame time, counting the frame at time zero:
                // 600,000,000 / 400,000 = 1,500, plus 1 gives 1,501.
                movieInfo.TotalFrames = videoInfoHeader.AvgTimePerFrame == 0 ? 0 : totalDuration / (ulong)videoInfoHeader.AvgTimePerFrame + 1;
                movieInfo.IsTotalFramesCalculated = true;
            }

            movieInfo.ImageSize = (int)bitmapInfoHeader.biSizeImage;

            // Has to run after movieInfo is created, because it writes movieInfo.Format.
            setPixelFormat();
        }

        /// <summary>
        /// Creates an indexer configured for frame-number indexing and sets the reader range by frame.
        /// </summary>
        private unsafe void setIndexer()
        {
            IWMIndexer pIndexerUnknown;
            Functions.WMCreateIndexer(out pIndexerUnknown);

            // Retrieve the IWMIndexer2 pointer.
            IWMIndexer2 pIndexer;
            IntPtr pIndexer2;

            // QueryInterface is done by hand on the raw IUnknown to obtain the IWMIndexer2
            // interface from the indexer object.
            var pIndexerGuid = Marshal.GenerateGuidForType(typeof(IWMIndexer2));
            Marshal.ThrowExceptionForHR(Marshal.QueryInterface(Marshal.GetIUnknownForObject(pIndexerUnknown), ref pIndexerGuid, out pIndexer2));
            pIndexer = (IWMIndexer2)Marshal.GetObjectForIUnknown(pIndexer2);

            // Configure the indexing process.
            ushort wStreamNumber = this.selectedVideoStream;

            IntPtr pZero = new IntPtr();
            pZero.ToPointer();

            pIndexer.Configure(
                wStreamNumber,
                WMT_INDEXER_TYPE.WMT_IT_FRAME_NUMBERS,
                pZero,
                IntPtr.Zero);

            // Set the range by using the configured selection option with the indexer.
            reader.SetRangeByFrame(wStreamNumber, 0, 0);
        }

        /// <summary>
        /// Prints the header of the attribute list.
        /// </summary>
        private void printListHeader()
        {
            Console.WriteLine("*");
            Console.WriteLine("* Idx  Name                   Stream Language Type  Value");
            Console.WriteLine("* ---  ----                   ------ -------- ----  -----");
        }

        /// <summary>
        /// Prints one attribute row.
        /// </summary>
        private void printAttribute(ushort wIndex, ushort wStream, string pwszName,
            WMT_ATTR_DATATYPE AttribDataType, ushort wLangID, byte[] pbValue, uint dwValueLen)
        {
            string strValue = string.Empty;
            string strType = "Unknown";
            // Array order follows the numeric values of WMT_ATTR_DATATYPE from DWORD to GUID;
            // values past the end keep "Unknown".
            string[] sTypes = new string[] { "DWORD", "STRING", "BINARY", "BOOL", "QWORD", "WORD", "GUID" };
            if (sTypes.Length > Convert.ToInt32(AttribDataType)) strType = sTypes[Convert.ToInt32(AttribDataType)];

            int i;
            uint uintValue;
            UInt64 ui64Value;
            ushort ushortValue;
            switch (AttribDataType)
            {
                case WMT_ATTR_DATATYPE.WMT_TYPE_STRING:
                    // An empty string attribute prints a placeholder instead of indexing into the
                    // value.
                    if (dwValueLen == 0)
                    {
                        strValue = "***** NULL *****";
                    }
                    else if (Convert.ToInt16(pbValue[0]) == 0xff && Convert.ToInt16(pbValue[1]) == 0xfe)
                    {
                        strValue = "\"UTF-16LE BOM+\"";
                        if (4 <= dwValueLen)
                        {
                            // The loop stops two bytes early, so the terminating null character is
                            // not printed.
                            for (i = 0; i < pbValue.Length - 2; i += 2)
                            {
                                strValue += Convert.ToString(BitConverter.ToChar(pbValue, i));
                            }
                        }
                        strValue += "\"";
                    }
                    else if (Convert.ToInt16(pbValue[0]) == 0xfe && Convert.ToInt16(pbValue[1]) == 0xff)
                    {
                        strValue = "\"UTF-16BE BOM+\"";
                        if (4 <= dwValueLen)
                        {
                            for (i = 0; i < pbValue.Length - 2; i += 2)
                            {
                                strValue += Convert.ToString(BitConverter.ToChar(pbValue, i));
                            }
                        }
                        strValue += "\"";
                    }
                    else
                    {
                        strValue = "\"";
                        if (2 <= dwValueLen)
                        {
                            for (i = 0; i < pbValue.Length - 2; i += 2)
                            {
                                strValue += Convert.ToString(BitConverter.ToChar(pbValue, i));
                            }
                        }
                        strValue += "\"";
                    }
                    break;

                case WMT_ATTR_DATATYPE.WMT_TYPE_BINARY:
                    strValue = "[" + dwValueLen.ToString() + " bytes]";
                    break;

                case WMT_ATTR_DATATYPE.WMT_TYPE_BOOL:
                    if (BitConverter.ToBoolean(pbValue, 0))
                        strValue = "True";
                    else strValue = "False";
                    break;

                case WMT_ATTR_DATATYPE.WMT_TYPE_DWORD:
                    uintValue = BitConverter.ToUInt32(pbValue, 0);
                    strValue = uintValue.ToString();
                    break;

                case WMT_ATTR_DATATYPE.WMT_TYPE_QWORD:
                    ui64Value = BitConverter.ToUInt64(pbValue, 0);
                    strValue = ui64Value.ToString();
                    break;

                case WMT_ATTR_DATATYPE.WMT_TYPE_WORD:
                    ushortValue = BitConverter.ToUInt16(pbValue, 0);
                    strValue = ushortValue.ToString();
                    break;

                case WMT_ATTR_DATATYPE.WMT_TYPE_GUID:
                    // GUID values print as dash-separated hexadecimal bytes in stored order.
                    strValue = BitConverter.ToString(pbValue, 0, pbValue.Length);
                    break;
            }

            // Fixed column widths line the rows up under the header from printListHeader.
            Console.WriteLine(
                "* {0, 3}  {1, -25} {2, 3}  {3, 3}  {4, 7}  {5}",
                wIndex,
                pwszName,
                wStream,
                wLangID,
                strType,
                strValue);
        }
        #endregion

        #region Utility

        /// <summary>
        /// Not used.
        /// </summary>
        private bool showAttributes(string pwszFileName, ushort wStreamNum)
        {
            try
            {
                IWMMetadataEditor pEditor = null;

                Functions.WMCreateEditor(out pEditor);

                pEditor.Open(pwszFileName);
                IWMHeaderInfo3 hdrInfo;
                hdrInfo = (IWMHeaderInfo3)pEditor;

                //
                // Enumerate and print attributes.
                //
                ushort wAttCount;
                // The stream number selects which attributes are counted; 0 addresses file-level
                // attributes.
                hdrInfo.GetAttributeCount(wStreamNum, out wAttCount);

                printListHeader();

                for (ushort idx = 0; idx < wAttCount; idx++)
                {
                    WMT_ATTR_DATATYPE AttribDataType;
                    string pszName = null;
                    byte[] pbnValue = null;
                    ushort cchNameLen = 0;
                    ushort cbValueLen = 0;

                    ((IWMHeaderInfo2)hdrInfo).GetAttributeByIndex(idx, ref wStreamNum, pszName, ref cchNameLen, out AttribDataType, pbnValue, ref cbValueLen);

                    // The first call only reported the sizes; the buffers are sized from them
                    // before the second call fills them.
                    pbnValue = new byte[cbValueLen];
                    pszName = new string('\0', cchNameLen);

                    // Copy attribute name and value to allocated memory.
                    ((IWMHeaderInfo2)hdrInfo).GetAttributeByIndex(idx, ref wStreamNum, pszName, ref cchNameLen, out AttribDataType, pbnValue, ref cbValueLen);

                    // Print all meta data of the file like title, author, date created and date modified.
                    printAttribute(idx, wStreamNum, pszName, AttribDataType, 0, pbnValue, cbValueLen);
                }
            }
            catch (Exception e)
            {
                // Any failure ends the listing early and is reported only as false plus a console
                // message.
                System.Console.WriteLine(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a 64-bit header attribute by name.
        /// </summary>
        private bool tryGetLongAttribute(IWMHeaderInfo3 headerInfo, string name, uint selectedStream, out ulong value)
        {
            value = 0;
            WMT_ATTR_DATATYPE type;
            ushort bytesCount = 0;
            // The header API takes a 16-bit stream number; 0 means the attribute applies to the
            // whole file.
            ushort iselectedStream = (ushort)selectedStream;

            // The call with a null buffer only returns the needed byte count.
            int hr = headerInfo.GetAttributeByName(ref iselectedStream, name, out type, IntPtr.Zero, ref bytesCount);
            // A missing attribute, a failing call or an empty value all return false with value
            // left at 0.
            if (hr != 0 || bytesCount == 0)
                return false;

            IntPtr buff = Marshal.AllocCoTaskMem(bytesCount);
            try
            {
                headerInfo.GetAttributeByName(ref iselectedStream, name, out type, buff, ref bytesCount);
                // Reads 8 bytes, so the attribute is expected to be a QWORD.
                value = (ulong)Marshal.ReadInt64(buff);
                return true;
            }
            finally
            {
                // The buffer is freed in finally, so the temporary allocation is released on
                // return and on exceptions.
                Marshal.FreeCoTaskMem(buff);
            }
        }

        /// <summary>
        /// Maps the bit count and media subtype of the video to a pixel format.
        /// </summary>
        private void setPixelFormat()
        {
            // Any combination not matched below leaves movieInfo.Format unchanged.
            switch (bitmapInfoHeader.biBitCount)
            {
                case 0:
                    if (mediaType.subtype == MediaTypes.MEDIASUBTYPE_RGB1)
                    {
                        movieInfo.Format = PixelFormat.Format1bppIndexed;
                    }
                    break;

                case 4:
                    if (mediaType.subtype == MediaTypes.MEDIASUBTYPE_RGB4)
                    {
                        movieInfo.Format = PixelFormat.Format4bppIndexed;
                    }
                    break;

                case 8:
                    if (mediaType.subtype == MediaTypes.MEDIASUBTYPE_RGB8)
                    {
                        movieInfo.Format = PixelFormat.Format8bppIndexed;
                    }
                    break;

                case 16:
                    if (mediaType.subtype == MediaTypes.MEDIASUBTYPE_RGB555)
                    {
                        movieInfo.Format = PixelFormat.Format16bppRgb555;
                    }
                    else if (mediaType.subtype == MediaTypes.MEDIASUBTYPE_RGB565)
                    {
                        movieInfo.Format = PixelFormat.Format16bppRgb565;
                    }
                    break;

                case 24:
                    if (mediaType.subtype == MediaTypes.MEDIASUBTYPE_RGB24)
                    {
                        movieInfo.Format = PixelFormat.Format24bppRgb;
                    }
                    break;
                case 32:
                    if (mediaType.subtype == MediaTypes.MEDIASUBTYPE_RGB32)
                    {
                        movieInfo.Format = PixelFormat.Format32bppRgb;
                    }
                    break;
            }
        }
        #endregion

        #region Class's public methods

        /// <summary>
        /// Open the file with specific name and setup the object
        /// </summary>
        /// <param name="name">File name</param>
        public void OpenFileName(string name)
        {
            filename = name;
            // One instance handles one file at a time; Close has to come before opening another.
            if (reader != null)
            {
                throw new FileNotOpenException();
            }

            // Requests no DRM rights, so only content that needs no license is read.
            reader = Functions.CreateSyncReader(WMT_RIGHTS.WMT_RIGHT_NO_DRM);
            reader.Open(name);

            // A file Init refuses is closed again, so the instance can open another.
            try
            {
                Init();
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Fills MovieInfo with appropriate info of the current file
        /// </summary>
        /// <param name="movieInfo">Returns filled info</param>
        public void GetMovieInfo(out MovieInfoClass movieInfo)
        {
            if (reader == null)
            {
                throw new FileNotOpenException();
            }

            movieInfo = this.movieInfo;
        }
        
        /// <summary>
        /// Seeks the current frame specifying absolute time.
        /// </summary>
        /// <param name="time">Specifying time in uint64 milliseconds</param>
        public void SeekTo(ulong time)
        {
            if (reader == null)
            {
                throw new FileNotOpenException();
            }

            // Milliseconds become 100-nanosecond units: 1,500 ms is 15,000,000. A duration of 0
            // reads to the end of the file.
            int hres = reader.SetRange(time * 10000, 0);
                
            // 0xC00D002B (= 3222077483) together with a time past the end means the time is out of range.
            if (hres != 0)
            {
                if ((uint)hres == 3222077483 && time > totalDurationInMs)
                {
                    throw new Exception("The the specified time isn't able to more then the total duration of the current file.");
                }

                Marshal.ThrowExceptionForHR(hres);

                // On failure the stored positions keep their previous values.
                return;
            }

            positionMs = (uint)time;
            // Frame position is derived from time, truncated toward zero: 1,500 ms with
            // AvgTimePerFrame 400,000 gives 37.
            positionFr = videoInfoHeader.AvgTimePerFrame == 0 ? 0 : time * 10000 / (ulong)videoInfoHeader.AvgTimePerFrame;
        }

        /// <summary>
        ///  Getting the current frame as a winnform's rich bitmap.
        /// </summary>
        public Bitmap GetCurrentFrame()
        {
            if (reader == null)
            {
                throw new FileNotOpenException();
            }

            // Zero means no sample buffer exists, so no image can be built.
            if (bitmapBuffer.Equals(IntPtr.Zero))
            {
                return null;
            }

            Bitmap resultBmp = null;
            
            // Create Bitmap with the loaded sample, copied out of the buffer the next frame overwrites.
            using (Bitmap sampleBmp = new Bitmap(movieInfo.Width, movieInfo.Height, movieInfo.Stride, movieInfo.Format, bitmapBuffer))
            {
                resultBmp = sampleBmp.Clone(new Rectangle(0, 0, movieInfo.Width, movieInfo.Height), sampleBmp.PixelFormat);
            }
            // With a positive height, DIB rows are stored bottom-up; rotating 180 degrees and
            // flipping horizontally amounts to a vertical flip that puts the top row first.
            resultBmp.RotateFlip(RotateFlipType.Rotate180FlipX);

            return resultBmp;
        }

        /// <summary>
        /// Ignore frame state
        /// </summary>
        public int AdvanceFrame()
        {
            // The frame state is kept in a field and not returned.
            return AdvanceFrame(out flag);
        }

        /// <summary>
        /// Going to next frame in the file
        /// </summary>
        /// <param name="state">Returns frame's state (normal/discontinuous/read timeout...)</param>
        /// <returns>1 - success; 0 - the end of the file; exception - failure</returns>
        public int AdvanceFrame(out FrameState state)
        {
            // Set before the reader check because an out parameter has to be assigned on every
            // return path.
            state = FrameState.WM_SF_DISCONTINUITY;

            if (reader == null)
            {
                throw new FileNotOpenException();
            }
            INSSBuffer ppSample = null;
            ulong pcnsSampleTime = 0;
            ulong pcnsDuration = 0;
            uint pdwFlags = 0;
            uint pdwOutputNum;
            ushort pwStreamNum;

            // The decoded pixels are written into bitmapBuffer through this object's INSSBuffer
            // implementation; ppSample refers to this object.
            int hr = reader.GetNextSample(selectedVideoStream,
                out ppSample,
                out pcnsSampleTime,
                out pcnsDuration,
                out pdwFlags,
                out pdwOutputNum,
                out pwStreamNum);

            // The flags are converted even when the call failed, so state is only meaningful when
            // 1 is returned.
            state = (FrameState)pdwFlags;

            // 0xC00D0BCF: no more samples.
            if (hr == unchecked((int)0xC00D0BCF))
            {
                // At the end of the stream both positions stay where they were.
                return 0;
            }

            if (hr != HRESULT_FLAG.HR_OK)
            {
                Marshal.ThrowExceptionForHR(hr);
                // Reached only for success codes other than HR_OK, which ThrowExceptionForHR does
                // not throw on; they count as no frame.
                return 0;
            }

            // Current time in ms.
            positionMs = pcnsSampleTime / 10000;
            // Counts up from the frame position set by the last SeekTo, or from zero if there was
            // none.
            positionFr++;

            return 1;
        }

        /// <summary>
        /// Closes current file
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        #endregion

        #region Windows Media interfaces' implemented methods
        /// <summary>
        /// Called by the Windows Media SDK reader object to provide progress information.
        /// Implements the IWMStatusCallback.OnStatus interface.
        /// </summary>
        void IWMStatusCallback.OnStatus(WMT_STATUS Status, IntPtr hr, WMT_ATTR_DATATYPE dwType, IntPtr pValue, IntPtr pvContext)
        {
            percent = Marshal.ReadInt32(pValue);
        }

        /// <summary>
        /// Required by IWMReaderAllocatorEx and implemented by the application.
        /// </summary>
        void IWMReaderAllocatorEx.AllocateForStreamEx(ushort wStreamNum, uint cbBuffer,
                out INSSBuffer ppBuffer, uint dwFlags, ulong cnsSampleTime, ulong cnsSampleDuration, IntPtr pvContext)
        {
            // Every allocation request gets this object, so all samples share the one buffer.
            ppBuffer = this;
        }

        /// <summary>
        /// Provides the client with a sample buffer to hold the output.
        /// </summary>
        int IWMReaderAllocatorEx.AllocateForOutputEx(uint dwOutputNum, uint cbBuffer,
            out INSSBuffer ppBuffer, uint dwFlags, ulong cnsSampleTime, ulong cnsSampleDuration, IntPtr pvContext)
        {
            // The requested size cbBuffer is not checked here; the buffer only grows through
            // SetLength.
            ppBuffer = this;
            return HRESULT_FLAG.HR_OK;
        }
        #endregion

        #region Implementations of INSSBuffer

        void INSSBuffer.GetLength(out uint pdwLength)
        {
            // Reports the buffer's capacity, not the size of the last sample.
            pdwLength = sampleBufferlength;
        }

        /// <summary>
        /// Grows the sample buffer when a longer length is requested.
        /// </summary>
        public int SetLength(uint dwLength)
        {
            // The buffer only grows and never shrinks. ReAllocCoTaskMem may move it, so its
            // address has to be read again after a resize.
            if (sampleBufferlength < dwLength)
            {
                sampleBufferlength = dwLength;
                bitmapBuffer = Marshal.ReAllocCoTaskMem(bitmapBuffer, (int)sampleBufferlength);
            }

            return HRESULT_FLAG.HR_OK;
        }

        public int GetMaxLength(out uint pdwLength)
        {
            pdwLength = sampleBufferlength;
            return HRESULT_FLAG.HR_OK;
        }

        void INSSBuffer.GetBuffer(out IntPtr ppdwBuffer)
        {
            ppdwBuffer = bitmapBuffer;
        }

        public int GetBufferAndLength(out IntPtr ppdwBuffer, out uint pdwLength)
        {
            pdwLength = sampleBufferlength;
            ppdwBuffer = bitmapBuffer;
            return HRESULT_FLAG.HR_OK;
        }
        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            System.GC.Collect();
        }

        ~WMVFrameExtractor()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The unmanaged buffer is freed on both the Dispose and the finalizer path, and zeroed
            // so a second call does nothing.
            if (bitmapBuffer != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(bitmapBuffer);
                bitmapBuffer = IntPtr.Zero;
            }
            

            // The reader is only touched when disposing, because during finalization its wrapper
            // may already be finalized.
            if (disposing && reader != null)
            {
                try
                {
                    reader.Close();
                }
                // NB possible error 0xC00D002B on close is ignored.
                catch (COMException e)
                {
                    // Only 0xC00D002B is swallowed; any other COM error from Close propagates.
                    if (e.ErrorCode != unchecked((int)0xC00D002B))
                        throw;
                }
            }

            // Clearing the reader lets OpenFileName be called again on this instance.
            reader = null;
        }

        #endregion
    }
}
