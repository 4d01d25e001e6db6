/*
 * Creates Windows Media reader, metadata editor and indexer objects through the WMVCore.dll
 * factory exports. The two public wrappers turn a failing HRESULT into an exception, so they
 * return an object only on success. WMCreateEditor and WMCreateIndexer can also be called
 * directly, which leaves the raw HRESULT for the caller to check.
 */
using System;
using System.Runtime.InteropServices;

namespace WMSdk.Core
{
    internal class Functions
    {

        #region Imports

        /// <summary>
        /// Kept private so callers go through CreateSyncReader, which always passes IntPtr.Zero for
        /// the certificate.
        /// </summary>
        [DllImport("WMVCore.dll", EntryPoint = "WMCreateSyncReader", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int WMCreateSyncReader(
                                          IntPtr pUnkCert,
                                          WMT_RIGHTS dwRights,
                                          [MarshalAs(UnmanagedType.Interface)] out IWMSyncReader ppSyncReader);

        [DllImport("WMVCore.dll", EntryPoint = "WMCreateEditor", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern int WMCreateEditor(
                                          [MarshalAs(UnmanagedType.Interface)] out IWMMetadataEditor ppEditor);

        [DllImport("WMVCore.dll", EntryPoint = "WMCreateIndexer", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern int WMCreateIndexer(
                                          [MarshalAs(UnmanagedType.Interface)] out IWMIndexer ppIndexer);
        #endregion


        #region Public methods

        public static IWMSyncReader CreateSyncReader(WMT_RIGHTS rights)
        {
            IWMSyncReader reader = null;
            // ThrowExceptionForHR throws only for negative HRESULTs, so a non-negative success
            // code still returns the reader.
            Marshal.ThrowExceptionForHR(WMCreateSyncReader(IntPtr.Zero, rights, out reader));

            return reader;
        }

        public static IWMMetadataEditor CreateEditor()
        {
            IWMMetadataEditor editor = null;
            Marshal.ThrowExceptionForHR(WMCreateEditor(out editor));

            return editor;
        }
        #endregion
    }
}
