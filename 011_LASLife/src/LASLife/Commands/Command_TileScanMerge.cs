using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SoftwarePatterns;
using TaldeVel;
using HWServerConnection;
using GUISubject;

namespace LASLife.Commands
{
	/// <summary>
	/// Merges the images of a tile scan collection into one mosaic. The images are the tiles in
	/// scan order, laid out row by row in the grid of the current tile scan settings (columns
	/// ScanFieldX, rows ScanFieldY; when that grid cannot hold all tiles, as many columns as the
	/// square root of the tile count rounded up). Neighbouring tiles overlap by the overlap
	/// percentages of the tile scan; a later tile covers the overlap of an earlier one.
	/// SwapXY exchanges the columns and rows of the grid, FlipX mirrors the column order and FlipY
	/// the row order. All tiles must have the size, channels and further dimensions of the first.
	/// With TargetID 0 the mosaic is a preview outside the experiment tree (replacing the previous
	/// preview); otherwise it is stored below TargetID as "&lt;collection&gt;_Merged".
	/// ResultEntry, when given, gets the ID of the mosaic, so a viewer bound to it shows it.
	/// The merge reports its progress in GUISubjectNode.Progress (0 to 1).
	/// </summary>
	public class Command_TileScanMerge : Command
	{
		private const string PreviewName = "TileScanMergePreview";

		public int CollectionID = 0;
		public int TargetID = 0;
		public bool FlipX = false;
		public bool FlipY = false;
		public bool SwapXY = false;
		public ITSubjectEntry<int> ResultEntry = null;

		/// <summary>
		/// True when a mosaic was made. A collection that cannot be merged gives an exception whose
		/// message tells why.
		/// </summary>
		protected override bool DoCommand()
		{
			DMCollection collection = DataManager.Instance.Factory.GetElement(CollectionID) as DMCollection;
			if (collection == null)
			{
				throw new Exception("Please select a collection");
			}

			List<DMImage> tiles = new List<DMImage>();
			foreach (object child in collection.GetChildren())
			{
				DMImage image = child as DMImage;
				if (image != null)
				{
					tiles.Add(image);
				}
			}
			if (tiles.Count == 0)
			{
				throw new Exception("The collection holds no images to merge");
			}

			int nColumns, nRows;
			GetGrid(tiles.Count, out nColumns, out nRows);

			string sName = (TargetID == 0) ? PreviewName : collection.Name + "_Merged";
			DMImage result;
			try
			{
				result = MergeTiles(tiles, nColumns, nRows, sName);
			}
			finally
			{
				GUISubjectNode.Instance.Progress.Set(1.0);
				SubjectManager.Update();
			}

			if (TargetID == 0)
			{
				DeletePreviousPreview();
			}
			else
			{
				DMObject target = DataManager.Instance.Factory.GetElement(TargetID);
				target.AddChild(result);
			}

			if (ResultEntry != null)
			{
				ResultEntry.Set(result.ElementID);
			}
			SubjectManager.Update();
			return true;
		}

		/// <summary>
		/// The grid of the tile scan settings, swapped when SwapXY is set.
		/// </summary>
		private void GetGrid(int nTiles, out int nColumns, out int nRows)
		{
			ServerStateNode_StageTileScan tileScan = ServerStateNode_Root.Instance.Stage.TileScan;
			nColumns = Math.Max(1, tileScan.ScanFieldX.Value);
			nRows = Math.Max(1, tileScan.ScanFieldY.Value);
			if (nColumns * nRows < nTiles)
			{
				nColumns = (int)Math.Ceiling(Math.Sqrt(nTiles));
				nRows = (nTiles + nColumns - 1) / nColumns;
			}
			if (SwapXY)
			{
				int nTemp = nColumns;
				nColumns = nRows;
				nRows = nTemp;
			}
		}

		/// <summary>
		/// Grid cell of the tile with the index: row by row in scan order (column by column when
		/// SwapXY is set), then mirrored by FlipX and FlipY.
		/// </summary>
		private void GetCell(int nTile, int nColumns, int nRows, out int nColumn, out int nRow)
		{
			if (SwapXY)
			{
				nColumn = nTile / nRows;
				nRow = nTile % nRows;
			}
			else
			{
				nColumn = nTile % nColumns;
				nRow = nTile / nColumns;
			}
			if (FlipX)
			{
				nColumn = nColumns - 1 - nColumn;
			}
			if (FlipY)
			{
				nRow = nRows - 1 - nRow;
			}
		}

		private unsafe DMImage MergeTiles(List<DMImage> tiles, int nColumns, int nRows, string sName)
		{
			DMImageDescription inDesc = tiles[0].GetImageDescription();
			if (!inDesc.HasDimension(EDimIdentifier.eDim_x) || !inDesc.HasDimension(EDimIdentifier.eDim_y))
			{
				throw new Exception("The images of the collection have no x and y dimension");
			}
			foreach (DMImage tile in tiles)
			{
				if (!SameLayout(inDesc, tile.GetImageDescription()))
				{
					throw new Exception("The images of the collection differ in size or channels: " + tile.Name);
				}
			}

			int nDims = inDesc.NumberOfDimensions;
			int nXDim = -1, nYDim = -1;
			for (int d = 0; d < nDims; d++)
			{
				EDimIdentifier id = inDesc.GetDimDescription(d).DimID;
				if (id == EDimIdentifier.eDim_x) nXDim = d;
				else if (id == EDimIdentifier.eDim_y) nYDim = d;
			}

			DMDimensionDescription xDim = inDesc.GetDimDescription(nXDim);
			DMDimensionDescription yDim = inDesc.GetDimDescription(nYDim);
			ulong nWidth = xDim.NumberOfElements;
			ulong nHeight = yDim.NumberOfElements;
			ServerStateNode_StageTileScan tileScan = ServerStateNode_Root.Instance.Stage.TileScan;
			double dOverlapX = Math.Max(0.0, Math.Min(0.99, tileScan.SetPercentageOverlapX.Value));
			double dOverlapY = Math.Max(0.0, Math.Min(0.99, tileScan.SetPercentageOverlapY.Value));
			if (SwapXY)
			{
				double dTemp = dOverlapX;
				dOverlapX = dOverlapY;
				dOverlapY = dTemp;
			}
			// A tile starts where the overlap with its left (upper) neighbour ends.
			ulong nStepX = (ulong)Math.Max(1, Math.Round(nWidth * (1.0 - dOverlapX)));
			ulong nStepY = (ulong)Math.Max(1, Math.Round(nHeight * (1.0 - dOverlapY)));
			ulong nOutWidth = nWidth + (ulong)(nColumns - 1) * nStepX;
			ulong nOutHeight = nHeight + (ulong)(nRows - 1) * nStepY;

			// Channels that lie inside one pixel (RGB) keep their offsets; separate channel
			// planes follow one another in the mosaic.
			int nChannels = inDesc.NumberOfChannels;
			ulong nInPixelInc = xDim.MemoryIncrement.BytesInc;
			bool bInterleaved = nChannels > 1 && inDesc.GetChannelDescription(1).MemoryOffset.BytesInc < nInPixelInc;
			ulong nSampleBytes = 1;
			for (int c = 0; c < nChannels; c++)
			{
				nSampleBytes = Math.Max(nSampleBytes, (inDesc.GetChannelDescription(c).Resolution + 7) / 8);
			}
			ulong nOutPixelInc = bInterleaved ? nInPixelInc : nSampleBytes;

			DMImageDescription outDesc = (DMImageDescription)inDesc.Clone();
			outDesc.RemoveAllDimDescriptions();
			ulong[] outInc = new ulong[nDims];
			ulong nBlock = nOutPixelInc;
			for (int d = 0; d < nDims; d++)
			{
				DMDimensionDescription dim = (DMDimensionDescription)inDesc.GetDimDescription(d).Clone();
				ulong nCount = dim.NumberOfElements;
				if (d == nXDim) nCount = nOutWidth;
				if (d == nYDim) nCount = nOutHeight;
				if (dim.NumberOfElements > 0)
				{
					dim.Length = dim.Length * nCount / dim.NumberOfElements;
				}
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

			// The dimensions besides x and y are walked like an odometer.
			int[] otherDims = new int[nDims];
			int nOther = 0;
			for (int d = 0; d < nDims; d++)
			{
				if (d != nXDim && d != nYDim)
				{
					otherDims[nOther++] = d;
				}
			}

			DMImage result = DMImage.CreateNewImage(sName, "", outDesc, nOutSize, 0);
			bool bDone = false;
			try
			{
				MemoryAccess outMemory = result.GetMemory(true);
				try
				{
					byte* pOut = (byte*)outMemory.GetMemoryPtr();
					ulong[] index = new ulong[nDims];
					for (int t = 0; t < tiles.Count; t++)
					{
						int nColumn, nRow;
						GetCell(t, nColumns, nRows, out nColumn, out nRow);
						ulong nOriginX = (ulong)nColumn * nStepX;
						ulong nOriginY = (ulong)nRow * nStepY;

						DMImageDescription tileDesc = tiles[t].GetImageDescription();
						ulong nTilePixelInc = tileDesc.GetDimDescription(nXDim).MemoryIncrement.BytesInc;
						ulong nTileRowInc = tileDesc.GetDimDescription(nYDim).MemoryIncrement.BytesInc;
						ulong[] tileChannelOffset = new ulong[nChannels];
						for (int c = 0; c < nChannels; c++)
						{
							tileChannelOffset[c] = tileDesc.GetChannelDescription(c).MemoryOffset.BytesInc;
						}

						MemoryAccess inMemory = tiles[t].GetMemory(false);
						try
						{
							byte* pIn = (byte*)inMemory.GetMemoryPtr();
							Array.Clear(index, 0, nDims);
							bool bMore = true;
							while (bMore)
							{
								ulong nInBase = 0;
								ulong nOutBase = 0;
								for (int o = 0; o < nOther; o++)
								{
									int d = otherDims[o];
									nInBase += index[d] * tileDesc.GetDimDescription(d).MemoryIncrement.BytesInc;
									nOutBase += index[d] * outInc[d];
								}

								for (ulong y = 0; y < nHeight; y++)
								{
									ulong nInRow = nInBase + y * nTileRowInc;
									ulong nOutRow = nOutBase + (nOriginY + y) * outInc[nYDim] + nOriginX * outInc[nXDim];
									for (ulong x = 0; x < nWidth; x++)
									{
										ulong nInPixel = nInRow + x * nTilePixelInc;
										ulong nOutPixel = nOutRow + x * nOutPixelInc;
										for (int c = 0; c < nChannels; c++)
										{
											byte* pSrc = pIn + nInPixel + tileChannelOffset[c];
											byte* pDst = pOut + nOutPixel + outChannelOffset[c];
											for (ulong b = 0; b < sampleBytes[c]; b++)
											{
												pDst[b] = pSrc[b];
											}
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
						}
						finally
						{
							inMemory.Dispose();
						}

						GUISubjectNode.Instance.Progress.Set((t + 1) / (double)tiles.Count);
						SubjectManager.Update();
						// Keeps the window painting (and the progress bar moving) between tiles.
						Application.DoEvents();
					}
				}
				finally
				{
					outMemory.Dispose();
				}
				tiles[0].CopyAttachmentsTo(result);
				bDone = true;
			}
			finally
			{
				if (!bDone)
				{
					result.Delete();
				}
			}
			return result;
		}

		/// <summary>
		/// True when the tile has the dimensions (with their sizes) and channels of the first.
		/// </summary>
		private static bool SameLayout(DMImageDescription first, DMImageDescription tile)
		{
			if (first.NumberOfDimensions != tile.NumberOfDimensions || first.NumberOfChannels != tile.NumberOfChannels)
			{
				return false;
			}
			for (int d = 0; d < first.NumberOfDimensions; d++)
			{
				DMDimensionDescription firstDim = first.GetDimDescription(d);
				DMDimensionDescription tileDim = tile.GetDimDescription(d);
				if (firstDim.DimID != tileDim.DimID || firstDim.NumberOfElements != tileDim.NumberOfElements)
				{
					return false;
				}
			}
			for (int c = 0; c < first.NumberOfChannels; c++)
			{
				if (first.GetChannelDescription(c).Resolution != tile.GetChannelDescription(c).Resolution)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Deletes the preview the result entry showed until now, if it is one (outside the tree,
		/// with the preview name).
		/// </summary>
		private void DeletePreviousPreview()
		{
			if (ResultEntry == null || ResultEntry.Value == 0)
			{
				return;
			}
			try
			{
				DMImage previous = DataManager.RetrieveImage(ResultEntry.Value);
				if (previous != null && previous.Name == PreviewName && previous.GetParentElement() == null)
				{
					previous.Delete();
				}
			}
			catch (DMException)
			{
				// The previous preview is already gone.
			}
		}
	}
}
