/*
 * Contract for a control that shows one advanced camera feature. SetFeature gives it its texts,
 * live-change flag and scope, and InitRange hands it the feature's property node from server
 * state. UpdateData, divider drawing and observer registration on and off complete the contract.
 */
using HWServerConnection;
using BRABETIX;

namespace LASAF.Controls.AdvancedCameraFeatureControls
{
	interface ISingleAdvancedCameraFeatureInterface
	{
		
		void EnabledDividerDrawing(bool bEnable);		
		void SetFeature(ECameraAdvancedFeature eFeature, string sCaption, string sButtonText, string sDescriptionText, bool bLiveChangeEnabled, ECameraAdvancedFeatureScope eScope);
		void InitRange(ServerStateNode_CameraAdvancedFeatureProperties AdvancedFeatureProperties);
		void UpdateData();


        void RegisterObserver();
        void UnRegisterObserver();


	}
}
