/*
 * Contract for an illumination channel control that holds an index, switches divider drawing and
 * takes channel data from server state.
 */
using HWServerConnection;

namespace LASAF.Controls.IlluminationWFControls
{
	interface IlluminationWFControlInterface
	{
		void EnabledDividerDrawing(bool bEnable);

		int GetIndex();
		void SetIndex(int nIndex);
		
		void UpdateChannelData(ServerStateNode_CameraChannel channel);
	}
}
