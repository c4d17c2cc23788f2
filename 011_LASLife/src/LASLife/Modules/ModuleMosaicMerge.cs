using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.GUI;
using HWServerConnection;
using TaldeVel;
using GUISubject;

namespace LASLife.Modules
{
	/// <summary>
	/// Settings panel of the mosaic merge tool. The tiles of the selected image (its tile dimension)
	/// are laid out row by row in a grid of the given columns and rows; neighbouring tiles overlap
	/// by the given percentages, and a later tile covers the overlap of an earlier one. The merged
	/// image loses the tile dimension and keeps all others.
	/// </summary>
	public class ModuleMosaicMerge : LMSControlPanel
	{
		#region Fields

		private bool					m_bWPSPostProcess;
		private ITSubjectEntry<int>		m_ModuleSizeEntry;
		private ITSubjectEntry<int>		m_CurrentPreviewImageID;
		private IObserver				m_Observer;

		/// <summary>
		/// Set by Stop; the running merge ends before its next tile and leaves no image.
		/// </summary>
		private volatile bool			m_bStop;
		/// <summary>
		/// The last preview image; it is deleted when a new preview replaces it.
		/// </summary>
		private DMImage					m_PreviewImage;

		private LMSLabel				m_LabelSource;
		private LMSLabel				m_LabelSourceName;
		private LMSLabel				m_LabelTiles;
		private LMSNumericUpDown		m_UpDownColumns;
		private LMSLabel				m_LabelTimes;
		private LMSNumericUpDown		m_UpDownRows;
		private LMSLabel				m_LabelOverlap;
		private LMSNumericUpDown		m_UpDownOverlapX;
		private LMSLabel				m_LabelOverlapUnit;
		private LMSNumericUpDown		m_UpDownOverlapY;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bWPSPostProcess">True when the tool runs in the post process of the well plate
		/// screening: the grid and the overlap then come from the current tile scan settings of the
		/// server, not from the selected image.</param>
		/// <param name="ModuleSizeEntry">Gets the panel height whenever it changes, so the process
		/// control can lay out its parts again.</param>
		public ModuleMosaicMerge(bool bWPSPostProcess, ITSubjectEntry<int> ModuleSizeEntry)
		{
			m_bWPSPostProcess = bWPSPostProcess;
			m_ModuleSizeEntry = ModuleSizeEntry;

			this.Name = "ModuleMosaicMerge";
			this.Text = "Mosaic Merge";

			CreateControls();

			m_Observer = SubjectManager.CreateObserver("ModuleMosaicMerge");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			PresetControls();
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			DeletePreviewImage();
			base.Dispose(disposing);
		}

		#region Public interface

		/// <summary>
		/// Entry of the preview viewer's image: a preview merge puts the ID of its result here.
		/// </summary>
		public ITSubjectEntry<int> CurrentPreviewImageID
		{
			get { return m_CurrentPreviewImageID; }
			set { m_CurrentPreviewImageID = value; }
		}

		/// <summary>
		/// Ends a running merge before its next tile.
		/// </summary>
		public void Stop()
		{
			m_bStop = true;
		}

		/// <summary>
		/// Sets the grid from the selected image: as many columns as the square root of its tile
		/// count rounded up, and the rows that then hold all tiles. The overlaps come from the tile
		/// scan settings of the server. In the well plate post process the grid comes from there as
		/// well.
		/// </summary>
		public void PresetControls()
		{
			ServerStateNode_StageTileScan tileScan = ServerStateNode_Root.Instance.Stage.TileScan;
			int nColumns = Math.Max(1, tileScan.ScanFieldX.Value);
			int nRows = Math.Max(1, tileScan.ScanFieldY.Value);

			DMImage image = GetSourceImage();
			m_LabelSourceName.Text = (image != null) ? image.Name : "";
			if (!m_bWPSPostProcess && image != null)
			{
				int nTiles = GetTileCount(image.GetImageDescription());
				if (nTiles > 0 && nColumns * nRows != nTiles)
				{
					nColumns = (int)Math.Ceiling(Math.Sqrt(nTiles));
					nRows = (nTiles + nColumns - 1) / nColumns;
				}
			}

			m_UpDownColumns.ValueWithoutEvent = Math.Min(m_UpDownColumns.Maximum, nColumns);
			m_UpDownRows.ValueWithoutEvent = Math.Min(m_UpDownRows.Maximum, nRows);
			m_UpDownOverlapX.ValueWithoutEvent = ToPercent(tileScan.SetPercentageOverlapX.Value);
			m_UpDownOverlapY.ValueWithoutEvent = ToPercent(tileScan.SetPercentageOverlapY.Value);
		}

		/// <summary>
		/// True when the selected image has tiles and the grid holds all of them.
		/// </summary>
		public bool MayButtonsBeEnabled()
		{
			DMImage image = GetSourceImage();
			if (image == null)
				return false;

			int nTiles = GetTileCount(image.GetImageDescription());
			return nTiles > 0 && (int)m_UpDownColumns.Value * (int)m_UpDownRows.Value >= nTiles;
		}

		/// <summary>
		/// Merges the tiles of the selected image. A preview goes outside the experiment tree and is
		/// shown in the preview viewer; otherwise the result is stored next to the source image.
		/// </summary>
		public void Merge(bool bPreview)
		{
			m_bStop = false;
			DMImage source = GetSourceImage();
			if (source == null)
				return;

			int nParentID = 0;
			if (!bPreview)
			{
				DMObject parent = source.GetParentElement();
				if (parent != null)
					nParentID = parent.ElementID;
			}

			string sName = bPreview ? "MosaicMergePreview" : source.Name + "_Merged";
			DMImage result = MergeTiles(source, sName, nParentID);
			if (result == null)
				return;

			if (bPreview)
			{
				DeletePreviewImage();
				m_PreviewImage = result;
				if (m_CurrentPreviewImageID != null)
				{
					m_CurrentPreviewImageID.Set(result.ElementID);
					SubjectManager.Update();
				}
			}
		}

		#endregion

		#region Merging

		/// <summary>
		/// Builds the merged image; null when there is nothing to merge or the merge was stopped.
		/// </summary>
		private unsafe DMImage MergeTiles(DMImage source, string sName, int nParentID)
		{
			DMImageDescription inDesc = source.GetImageDescription();
			int nTiles = GetTileCount(inDesc);
			int nColumns = (int)m_UpDownColumns.Value;
			int nRows = (int)m_UpDownRows.Value;
			if (nTiles <= 0 || nColumns * nRows < nTiles || !inDesc.HasDimension(EDimIdentifier.eDim_x) || !inDesc.HasDimension(EDimIdentifier.eDim_y))
				return null;

			int nDims = inDesc.NumberOfDimensions;
			int nTileDim = -1, nXDim = -1, nYDim = -1;
			for (int d = 0; d < nDims; d++)
			{
				EDimIdentifier id = inDesc.GetDimDescription(d).DimID;
				if (id == EDimIdentifier.eDim_tile) nTileDim = d;
				else if (id == EDimIdentifier.eDim_x) nXDim = d;
				else if (id == EDimIdentifier.eDim_y) nYDim = d;
			}

			DMDimensionDescription xDim = inDesc.GetDimDescription(nXDim);
			DMDimensionDescription yDim = inDesc.GetDimDescription(nYDim);
			ulong nWidth = xDim.NumberOfElements;
			ulong nHeight = yDim.NumberOfElements;
			// A tile starts where the overlap with its left (upper) neighbour ends.
			ulong nStepX = (ulong)Math.Max(1, Math.Round(nWidth * (1.0 - (double)m_UpDownOverlapX.Value / 100.0)));
			ulong nStepY = (ulong)Math.Max(1, Math.Round(nHeight * (1.0 - (double)m_UpDownOverlapY.Value / 100.0)));
			ulong nOutWidth = nWidth + (ulong)(nColumns - 1) * nStepX;
			ulong nOutHeight = nHeight + (ulong)(nRows - 1) * nStepY;

			// Channels that lie inside one pixel (RGB) keep their offsets; separate channel planes
			// follow one another in the merged image.
			int nChannels = inDesc.NumberOfChannels;
			ulong nInPixelInc = xDim.MemoryIncrement.BytesInc;
			bool bInterleaved = nChannels > 1 && inDesc.GetChannelDescription(1).MemoryOffset.BytesInc < nInPixelInc;
			ulong nSampleBytes = 1;
			for (int c = 0; c < nChannels; c++)
				nSampleBytes = Math.Max(nSampleBytes, (inDesc.GetChannelDescription(c).Resolution + 7) / 8);
			ulong nOutPixelInc = bInterleaved ? nInPixelInc : nSampleBytes;

			DMImageDescription outDesc = (DMImageDescription)inDesc.Clone();
			outDesc.RemoveAllDimDescriptions();
			ulong[] outInc = new ulong[nDims];
			ulong nBlock = nOutPixelInc;
			for (int d = 0; d < nDims; d++)
			{
				if (d == nTileDim)
					continue;
				DMDimensionDescription dim = (DMDimensionDescription)inDesc.GetDimDescription(d).Clone();
				ulong nCount = dim.NumberOfElements;
				if (d == nXDim) nCount = nOutWidth;
				if (d == nYDim) nCount = nOutHeight;
				if (dim.NumberOfElements > 0)
					dim.Length = dim.Length * nCount / dim.NumberOfElements;
				dim.NumberOfElements = nCount;
				dim.MemoryIncrement.BytesInc = nBlock;
				outInc[d] = nBlock;
				nBlock *= nCount;
				outDesc.AddDimDescription(dim, true);
			}

			ulong[] inChannelOffset = new ulong[nChannels];
			ulong[] outChannelOffset = new ulong[nChannels];
			ulong[] sampleBytes = new ulong[nChannels];
			outDesc.RemoveAllChannelDescriptions();
			for (int c = 0; c < nChannels; c++)
			{
				DMChannelDescription chan = (DMChannelDescription)inDesc.GetChannelDescription(c).Clone();
				inChannelOffset[c] = chan.MemoryOffset.BytesInc;
				sampleBytes[c] = (chan.Resolution + 7) / 8;
				outChannelOffset[c] = bInterleaved ? chan.MemoryOffset.BytesInc : (ulong)c * nBlock;
				chan.MemoryOffset.BytesInc = outChannelOffset[c];
				outDesc.AddChannelDescription(chan, true);
			}
			ulong nOutSize = bInterleaved ? nBlock : nBlock * (ulong)nChannels;

			// The dimensions besides x, y and the tile are walked like an odometer.
			int[] otherDims = new int[nDims];
			int nOther = 0;
			for (int d = 0; d < nDims; d++)
				if (d != nTileDim && d != nXDim && d != nYDim)
					otherDims[nOther++] = d;

			DMImage result = DMImage.CreateNewImage(sName, "", outDesc, nOutSize, nParentID);
			MemoryAccess inMemory = source.GetMemory(false);
			MemoryAccess outMemory = result.GetMemory(true);
			bool bStopped = false;
			try
			{
				byte* pIn = (byte*)inMemory.GetMemoryPtr();
				byte* pOut = (byte*)outMemory.GetMemoryPtr();
				ulong nTileInc = inDesc.GetDimDescription(nTileDim).MemoryIncrement.BytesInc;
				ulong nInRowInc = yDim.MemoryIncrement.BytesInc;
				ulong[] index = new ulong[nDims];

				for (int t = 0; t < nTiles && !bStopped; t++)
				{
					ulong nOriginX = (ulong)(t % nColumns) * nStepX;
					ulong nOriginY = (ulong)(t / nColumns) * nStepY;

					Array.Clear(index, 0, nDims);
					bool bMore = true;
					while (bMore)
					{
						ulong nInBase = (ulong)t * nTileInc;
						ulong nOutBase = 0;
						for (int o = 0; o < nOther; o++)
						{
							int d = otherDims[o];
							nInBase += index[d] * inDesc.GetDimDescription(d).MemoryIncrement.BytesInc;
							nOutBase += index[d] * outInc[d];
						}

						for (ulong y = 0; y < nHeight; y++)
						{
							ulong nInRow = nInBase + y * nInRowInc;
							ulong nOutRow = nOutBase + (nOriginY + y) * outInc[nYDim] + nOriginX * outInc[nXDim];
							for (ulong x = 0; x < nWidth; x++)
							{
								ulong nInPixel = nInRow + x * nInPixelInc;
								ulong nOutPixel = nOutRow + x * nOutPixelInc;
								for (int c = 0; c < nChannels; c++)
								{
									byte* pSrc = pIn + nInPixel + inChannelOffset[c];
									byte* pDst = pOut + nOutPixel + outChannelOffset[c];
									for (ulong b = 0; b < sampleBytes[c]; b++)
										pDst[b] = pSrc[b];
								}
							}
						}

						// next combination of the other dimensions
						bMore = false;
						for (int o = 0; o < nOther; o++)
						{
							int d = otherDims[o];
							if (++index[d] < inDesc.GetDimDescription(d).NumberOfElements)
							{
								bMore = true;
								break;
							}
							index[d] = 0;
						}
					}

					// Lets the cancel button through between tiles.
					Application.DoEvents();
					bStopped = m_bStop;
				}
			}
			finally
			{
				inMemory.Dispose();
				outMemory.Dispose();
			}

			if (bStopped)
			{
				result.Delete();
				return null;
			}

			source.CopyAttachmentsTo(result);
			return result;
		}

		/// <summary>
		/// Number of tiles of an image, 0 when it has no tile dimension.
		/// </summary>
		private static int GetTileCount(DMImageDescription desc)
		{
			if (!desc.HasDimension(EDimIdentifier.eDim_tile))
				return 0;
			return (int)desc.GetDimDescription(EDimIdentifier.eDim_tile).NumberOfElements;
		}

		private static DMImage GetSourceImage()
		{
			return DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Value);
		}

		private static decimal ToPercent(double dFraction)
		{
			return (decimal)Math.Max(0.0, Math.Min(99.0, Math.Round(dFraction * 100.0, 1)));
		}

		private void DeletePreviewImage()
		{
			if (m_PreviewImage != null)
			{
				m_PreviewImage.Delete();
				m_PreviewImage = null;
			}
		}

		#endregion

		#region Controls

		private void CreateControls()
		{
			int y = CaptionHeight + 6;
			m_LabelSource = CreateLabel("Source:", new Point(10, y), 70);
			m_LabelSourceName = CreateLabel("", new Point(m_LabelSource.Right + 5, y), 200);

			y = m_LabelSource.Bottom + 6;
			m_LabelTiles = CreateLabel("Tiles x / y:", new Point(10, y + 2), 70);
			m_UpDownColumns = CreateUpDown(new Point(m_LabelTiles.Right + 5, y), 1, 100, 0);
			m_LabelTimes = CreateLabel("x", new Point(m_UpDownColumns.Right + 2, y + 2), 12);
			m_UpDownRows = CreateUpDown(new Point(m_LabelTimes.Right + 2, y), 1, 100, 0);

			y = m_UpDownColumns.Bottom + 6;
			m_LabelOverlap = CreateLabel("Overlap x / y:", new Point(10, y + 2), 70);
			m_UpDownOverlapX = CreateUpDown(new Point(m_LabelOverlap.Right + 5, y), 0, 99, 1);
			m_UpDownOverlapY = CreateUpDown(new Point(m_UpDownOverlapX.Right + 16, y), 0, 99, 1);
			m_LabelOverlapUnit = CreateLabel("%", new Point(m_UpDownOverlapY.Right + 2, y + 2), 14);

			this.Height = m_UpDownOverlapX.Bottom + 8;
		}

		private LMSLabel CreateLabel(string sText, Point location, int nWidth)
		{
			LMSLabel label = new LMSLabel();
			label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.Location = location;
			label.Size = new Size(nWidth, 18);
			label.Text = sText;
			this.Controls.Add(label);
			return label;
		}

		private LMSNumericUpDown CreateUpDown(Point location, int nMinimum, int nMaximum, int nDecimals)
		{
			LMSNumericUpDown upDown = new LMSNumericUpDown();
			upDown.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			upDown.Location = location;
			upDown.Size = new Size(50, 20);
			upDown.Minimum = nMinimum;
			upDown.Maximum = nMaximum;
			upDown.DecimalPlaces = nDecimals;
			this.Controls.Add(upDown);
			return upDown;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (m_ModuleSizeEntry != null && m_ModuleSizeEntry.Value != this.Height)
			{
				m_ModuleSizeEntry.Set(this.Height);
				SubjectManager.Update();
			}
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
				PresetControls();
		}

		#endregion
	}
}
