/*
 * Wraps a native capture-capabilities response pointer, reading its status and video capabilities
 * through native video-manager calls and freeing it through the native dispose call.
 */
namespace GooglePlayGames.Native.PInvoke
{
    using System;
    using GooglePlayGames.Native.Cwrapper;


    internal class GetCaptureCapabilitiesResponse : BaseReferenceHolder
    {

		internal NativeVideoCapabilities GetData()
		{
			return NativeVideoCapabilities.FromPointer (VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetVideoCapabilities (SelfPtr ()));
		}

		protected override void CallDispose(System.Runtime.InteropServices.HandleRef A)
		{
			VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Dispose (SelfPtr ());
		}

		internal CommonErrorStatus.ResponseStatus GetStatus()
		{
			return VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetStatus (SelfPtr ());
		}

		internal static GetCaptureCapabilitiesResponse FromPointer(IntPtr A)
		{
			// A zero pointer yields null instead of a wrapper.
			if (A.Equals (IntPtr.Zero)) {
				return null;
			}
			return new GetCaptureCapabilitiesResponse (A);
		}

		internal bool RequestSucceeded()
		{
			// Only status codes above zero count as success; zero or negative codes mean failure.
			return (int)GetStatus () > 0;
		}

		internal GetCaptureCapabilitiesResponse(IntPtr A)
			: base (A)
		{
		}
  }
}
