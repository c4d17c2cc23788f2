using System;
using TaldeVel;
using LCSDataStructures;

namespace ImageProcessing
{
    public partial class Topo3Dview
    {
        /// <summary>
        /// Creates the native view.
        /// </summary>
        public unsafe Topo3Dview()
        {
            m_pWrapper = Topo3DViewNative.Create();
        } // public Topo3Dview()

        ~Topo3Dview()
        {
            Dispose(false);
        } // ~Topo3Dview()

        /// <summary>
        /// Releases the native view; afterwards every call does nothing.
        /// </summary>
        protected virtual unsafe void Dispose(bool bDisposing)
        {
            if (!m_bDisposed)
            {
                Topo3DViewNative.Delete(m_pWrapper);
                m_pWrapper = null;
                m_bDisposed = true;
            } // if(!m_bDisposed)
        } // protected virtual void Dispose(bool bDisposing)

        /// <summary>
        /// Shows the first channel of a 2D image as height surface; null clears the view.
        /// </summary>
        public unsafe void SetImage(IImage image)
        {
            if (m_bDisposed)
                return;
            if (image == null)
            {
                Topo3DViewNative.SetHeightMap(m_pWrapper, null, 0, 0, 0.0f);
                return;
            } // if (image == null)
            DMImageDescription desc = image.GetImageDescription();
            MemoryAccess access = image.GetMemory(false);
            try
            {
                CImageBlock block = new CImageBlock();
                block.Data = (byte*)access.GetMemoryPtr() + desc.GetChannelDescription(0).MemoryOffset.BytesInc;
                block.SizeX = (int)desc.GetDimDescription(0).NumberOfElements;
                block.SizeY = (int)desc.GetDimDescription(1).NumberOfElements;
                block.SizeZ = 1;
                block.IncX = (long)desc.GetDimDescription(0).MemoryIncrement.BytesInc;
                block.IncY = (long)desc.GetDimDescription(1).MemoryIncrement.BytesInc;
                block.Resolution = (int)desc.GetChannelDescription(0).Resolution;
                double[] values = block.Read();
                float[] heights = new float[values.Length];
                for (int i = 0; i < values.Length; ++i)
                    heights[i] = (float)(values[i] / block.MaxValue);
                // The full range of the channel rises a quarter of the image size.
                Topo3DViewNative.SetHeightMap(m_pWrapper, heights, block.SizeX, block.SizeY, Math.Max(block.SizeX, block.SizeY) / 4.0f);
            }
            finally
            {
                access.Dispose();
            }
        } // public void SetImage(IImage image)

        public unsafe void SetStretchFactorZ(float stretchFactor)
        {
            if (!m_bDisposed)
            {
                Topo3DViewNative.SetStretchFactorZ(m_pWrapper, stretchFactor);
            } // if(!m_bDisposed)
        } // public void SetStretchFactorZ(float stretchFactor)

        public unsafe void SetClientSize(int width, int height)
        {
            if (!m_bDisposed)
            {
                Topo3DViewNative.SetClientSize(m_pWrapper, width, height);
            } // if(!m_bDisposed)
        } // public void SetClientSize(int width, int height)

        /// <summary>
        /// Draws the surface into the window given to OnCreate.
        /// </summary>
        public unsafe void OnPaint()
        {
            if (!m_bDisposed)
            {
                Topo3DViewNative.OnPaint(m_pWrapper);
            } // if(!m_bDisposed)
        } // public void OnPaint()
    } // public partial class Topo3Dview
} // namespace ImageProcessing
