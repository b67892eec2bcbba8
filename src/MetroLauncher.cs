/*
 * Starts a Metro app from its application user model id through the Windows Application Activation
 * Manager COM object. The nested interface and class declare that COM interface and its coclass.
 * This lets the runtime create the object with new and forward each call to it. Only
 * ActivateApplication is called here.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace MetroProvider
{
    public static class MetroLauncher
    {
        public static void LaunchMetroAppById(string metroAppId)
        {
            ApplicationActivationManager appManager = new ApplicationActivationManager();
            uint pid;
            // No arguments and no options are passed, and the process id written to pid is not
            // read.
            appManager.ActivateApplication(metroAppId, null, ActivateOptions.None, out pid);
            // After activation, the process waits for a line on standard input before returning.
            Console.WriteLine();
            Console.ReadLine();
        }
        /// <summary>
        /// The method order must match the COM vtable. Calls through an InterfaceIsIUnknown
        /// interface go by slot position after the IUnknown methods.
        /// </summary>
        [ComImport, Guid("2e941141-7f97-4756-ba1d-9decde894a3d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IApplicationActivationManager
        {
            IntPtr ActivateApplication([In] String appUserModelId, [In] String arguments, [In] ActivateOptions options, out UInt32 processId);
            IntPtr ActivateForFile([In] String appUserModelId, [In] IntPtr itemArray, [In] String verb, out UInt32 processId);
            IntPtr ActivateForProtocol([In] String appUserModelId, [In] IntPtr itemArray, out UInt32 processId);
        }

        /// <summary>
        /// The values are distinct bits, so options can be combined with bitwise OR.
        /// </summary>
        public enum ActivateOptions
        {
            None = 0x00000000,
            DesignMode = 0x00000001,
            NoErrorUI = 0x00000002,
            NoSplashScreen = 0x00000004
        }
        /// <summary>
        /// The Guid is the coclass id. Because of ComImport, new ApplicationActivationManager()
        /// creates the COM object, which then answers the interface's calls.
        /// </summary>
        [ComImport, Guid("45BA127D-10A8-46EA-8AB7-56EA9078943C")]//Application Activation Manager
        class ApplicationActivationManager : IApplicationActivationManager
        {
            /// <summary>
            /// These extern methods have no managed body; the runtime routes each call to the
            /// matching method of the COM object.
            /// </summary>
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            public extern IntPtr ActivateApplication([In] String appUserModelId, [In] String arguments, [In] ActivateOptions options, out UInt32 processId);

            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            public extern IntPtr ActivateForFile([In] String appUserModelId, [In] IntPtr itemArray, [In] String verb, out UInt32 processId);

            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            public extern IntPtr ActivateForProtocol([In] String appUserModelId, [In] IntPtr itemArray, out UInt32 processId);
        }
    }
}
