/*
 * Wraps a native iOS platform configuration handle: Create builds the native object and wraps its
 * pointer, SetClientId passes a client ID to that object through the wrapped handle, and
 * CallDispose releases the native object.
 */
namespace GooglePlayGames.Native.PInvoke
{
    using System;
    using System.Runtime.InteropServices;
    using Cwrapper = GooglePlayGames.Native.Cwrapper.IosPlatformConfiguration;
    using Types = GooglePlayGames.Native.Cwrapper.Types;
    using OurUtils = GooglePlayGames.OurUtils.Misc;

    internal sealed class IosPlatformConfiguration : PlatformConfiguration
    {
        protected override void CallDispose(
            System.Runtime.InteropServices.HandleRef selfPointer)
        {
            Cwrapper.IosPlatformConfiguration_Dispose(selfPointer);
        }

        internal static IosPlatformConfiguration Create()
        {
            return new IosPlatformConfiguration(Cwrapper.IosPlatformConfiguration_Construct());
        }

        internal void SetClientId(string clientId)
        {
            OurUtils.CheckNotNull(clientId);

            Cwrapper.IosPlatformConfiguration_SetClientID(SelfPtr(), clientId);
        }

        /// <summary>
        /// Private, so the only way to get an instance is Create, which always supplies a freshly
        /// constructed native pointer.
        /// </summary>
        private IosPlatformConfiguration(IntPtr ptr)
            : base(ptr)
        {
        }
    }
}
