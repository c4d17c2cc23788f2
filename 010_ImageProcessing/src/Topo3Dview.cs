using System;
using System.Runtime.InteropServices;

namespace ImageProcessing
{
    public partial class Topo3Dview : IDisposable
    {
        /// <summary>
        /// Once set, every call into the native view does nothing.
        /// </summary>
        protected bool m_bDisposed = false;	
        protected unsafe LCSImagingWrapper.Topo3DViewWrapper *m_pWrapper;

        /// <summary>
        /// Angles are passed unchanged to the native view.
        /// </summary>
        public unsafe void SetRotation(float xAngle, float yAngle, float zAngle)
        {			
            if (!m_bDisposed)
            {
                // global members
                Topo3DViewNative.SetRotation(m_pWrapper, xAngle, yAngle, zAngle);
            } // if(!m_bDisposed)
        } // public void SetRotation(float xAngle, float yAngle, float zAngle)

        public unsafe void SetZoom(float zoom)
        {
            if (!m_bDisposed)
            {
                // global members
                Topo3DViewNative.SetZoom(m_pWrapper, zoom);                
            } // if(!m_bDisposed)		
        } // public void SetZoom(float zoom)

        /// <summary>
        /// This method does nothing; animation settings have no effect.
        /// </summary>
        public void SetAnimation([MarshalAs(UnmanagedType.U1)] bool AnimationON, double AnimRotAngle, int NumberOfSteps, double BeginAnimationAngle, double EndAnimationAngle)
        {		
        } // public void SetAnimation(bool AnimationON, double AnimRotAngle, int NumberOfSteps, double BeginAnimationAngle, double EndAnimationAngle)

            public unsafe void OnDestroy()
        {
            // variables
            if (!m_bDisposed)
            {
                // global members
                Topo3DViewNative.OnDestroy(m_pWrapper);                
            } // if(!m_bDisposed)
        } // public void OnDestroy()

            /// <summary>
            /// The window handle becomes the native view's drawing target.
            /// </summary>
            public unsafe void OnCreate(IntPtr WndHandel)
        {
            // variables
            if (!m_bDisposed)
            {

                // ToInt32 overflows in a 64-bit process when the handle value doesn't fit in 32
                // bits.
                HWND__ *val = (HWND__*)WndHandel.ToInt32();
                // global members
                Topo3DViewNative.OnCreate(m_pWrapper, val);
            } // if(!m_bDisposed)
        } // public void OnCreate(IntPtr WndHandle)

        /// <summary>
        /// Standard dispose pattern: cleanup happens in Dispose(bool), and finalization is
        /// suppressed afterwards.
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        } // public virtual void Dispose()
    } // public class Topo3Dview : IDisposable
} // namespace ImageProcessing
