/*
 * Declares two COM-imported interfaces that managed code uses to drive an external component: one
 * holds projection settings (image name, threshold, rotations, stereo, lighting and filtering
 * flags) plus a single Do action, and the other, which extends IModel, holds scan settings, scan
 * start and stop calls, position and zoom control, time-period setters and getters, and
 * sequential-scan options. No member has a managed body. ComImport and InternalCall make the
 * runtime forward each call to the COM object behind the reference. Late-bound callers reach
 * members by DispId, and early-bound callers reach them by declaration order. A failing HRESULT
 * from any member surfaces as an exception in the caller.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX {
    /// <summary>
    /// The GUID is the interface ID the runtime queries for when a COM object is cast to this
    /// interface, so a wrong GUID makes that cast throw InvalidCastException. Members must keep
    /// their declaration order because early-bound calls use it as the vtable layout; inserting or
    /// reordering members shifts every later slot.
    /// </summary>
    [ComImport, System.Runtime.InteropServices.TypeLibType(((short)4160))]
    [System.Runtime.InteropServices.GuidAttribute("95D674A1-0BD7-11D4-91E7-00104B5785F5")]
    public interface SFP_Projection {
        /// <summary>
        /// The managed string is marshalled as a BSTR in both directions. The getter and setter
        /// share DispId 300, so late-bound reads and writes of this property address the same
        /// dispatch member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(300)]
        string Source_Image { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(300)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(300)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] set; }
        [System.Runtime.InteropServices.DispId(301)]
        int ProjectionThreshold { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(301)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(301)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(302)]
        bool doReScaleToMaximum { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(302)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(302)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(303)]
        bool doSmartFiltering {
            // Both accessors carry a TypeLibFunc flag value that the neighbouring properties lack.
            // It only describes the member's type library flags, so managed callers use this
            // property exactly like the others.
            [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(303), System.Runtime.InteropServices.TypeLibFunc(((short)64))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(303), System.Runtime.InteropServices.TypeLibFunc(((short)64))]
            [param: System.Runtime.InteropServices.In]
            set;
        }

        [System.Runtime.InteropServices.DispId(304)]
        bool InvertVolume { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(304)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(304)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// The interface applies no range check, so any double, including NaN or a negative value,
        /// reaches the COM object unchanged. The same holds for the other rotation, depth, light
        /// and radiation values below.
        /// </summary>
        [System.Runtime.InteropServices.DispId(305)]
        double XRotation { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(305)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(305)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(306)]
        double YRotation { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(306)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(306)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(307)]
        double ZRotation { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(307)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(307)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(308)]
        double DepthFactor { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(308)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(308)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// AnimationOn, AnimationNumber and ZAnimationDegree are independent properties here.
        /// Nothing in the interface ties them together, so each must be set separately.
        /// </summary>
        [System.Runtime.InteropServices.DispId(309)]
        bool AnimationOn { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(309)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(309)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(310)]
        int AnimationNumber { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(310)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(310)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(311)]
        double ZAnimationDegree { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(311)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(311)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(312)]
        EITCOMRotationOptionTyp Rotation_Option { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(312)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(312)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(313)]
        double FreeRotationDegree { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(313)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(313)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(314)]
        bool StereoOn { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(314)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(314)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// StereoEyeAngle and StereoProjectionChannel are set apart from StereoOn; the interface
        /// does not check them against that flag.
        /// </summary>
        [System.Runtime.InteropServices.DispId(315)]
        double StereoEyeAngle { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(315)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(315)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(316)]
        int StereoProjectionChannel { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(316)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(316)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(317)]
        double LightFactor { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(317)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(317)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(318)]
        double RadiationFactor { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(318)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(318)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(319)]
        double YLightRotation { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(319)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(319)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(320)]
        double XLightRotation { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(320)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(320)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(321)]
        bool ShadowON { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(321)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(321)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(322)]
        bool FilterBeforeRendering { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(322)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(322)] [param: System.Runtime.InteropServices.In] set; }

        /// <summary>
        /// Do takes no arguments, so the only input a caller can give it through this interface is
        /// the property values set beforehand. Those settings must therefore be in place before the
        /// call. Its DispId, 400, lies outside the 300 to 322 range the properties use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(400)]
        void Do();
    }

    /// <summary>
    /// Scanner inherits IModel's members, so a Scanner reference can be passed wherever IModel is
    /// expected. Its own DispIds start at 300 again, which is legal because DispIds only need to be
    /// unique within one interface. The GUID identifies this interface when a COM object is cast to
    /// it.
    /// </summary>
    [ComImport, System.Runtime.InteropServices.TypeLibType(((short)4160))]
    [System.Runtime.InteropServices.GuidAttribute("CD956A21-8AA9-11D2-BB92-00104B43E7C1")]
    public interface Scanner : IModel {
        [System.Runtime.InteropServices.DispId(300)]
        int Sections { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(300)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(300)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// Like doSmartFiltering above, both accessors carry an extra TypeLibFunc flag value.
        /// Callers still read and write Average the ordinary way.
        /// </summary>
        [System.Runtime.InteropServices.DispId(301)]
        int Average {
            [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(301), System.Runtime.InteropServices.TypeLibFunc(((short)64))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(301), System.Runtime.InteropServices.TypeLibFunc(((short)64))]
            [param: System.Runtime.InteropServices.In]
            set;
        }

        [System.Runtime.InteropServices.DispId(302)]
        int AverageFrame { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(302)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(302)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(303)]
        int AverageLine { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(303)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(303)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// Scanmode is a free string marshalled as a BSTR, and no check happens on the managed
        /// side. A null string goes across as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(304)]
        string Scanmode { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(304)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(304)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Unlike the series and single scans, this start call has no WaitForEnd parameter, so the
        /// interface gives the caller no way to ask it to wait.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(305)]
        void StartContinuousScan();
        /// <summary>
        /// WaitForEnd defaults to true, so a plain StartSeriesScan() call passes true. The C#
        /// compiler bakes the default into each call site, so changing the default here affects a
        /// caller only after that caller is recompiled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(306)]
        void StartSeriesScan([System.Runtime.InteropServices.In] bool WaitForEnd = true);
        /// <summary>
        /// Same default rule as StartSeriesScan: omitting the argument passes true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(307)]
        void StartSingleScan([System.Runtime.InteropServices.In] bool WaitForEnd = true);
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(308)]
        void StopScan();
        /// <summary>
        /// Both sizes are plain ints passed by value. The interface rejects neither zero nor
        /// negative values, so the COM object receives them as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(309)]
        void SetScanSize(int SizeX, int SizeY);
        [System.Runtime.InteropServices.DispId(310)]
        EScanSpeed Scanspeed { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(310)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(310)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// This returns the state as a fresh value on every call, so code that needs the current
        /// state must call it again rather than keep an earlier result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(311)]
        EScanState GetScanState();
        /// <summary>
        /// Setting this property gives no wait flag. SetPosition, further down, sets a position
        /// with an explicit bWait argument.
        /// </summary>
        [System.Runtime.InteropServices.DispId(312)]
        double Position { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(312)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(312)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(313)]
        EScanDirection ScanDirection { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(313)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(313)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// The zoom setter does no clamping. A caller that must stay in range reads ZoomMin and
        /// ZoomMax first. For example, if those were 1 and 8, a value of 10 would still be passed
        /// to the object unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(314)]
        double zoom { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(314)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(314)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// ZoomMin and ZoomMax declare only getters, so each has no setter slot. Adding a setter
        /// would change the interface's layout.
        /// </summary>
        [System.Runtime.InteropServices.DispId(315)]
        double ZoomMin { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(315)] get; }
        [System.Runtime.InteropServices.DispId(316)]
        double ZoomMax { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(316)] get; }

        /// <summary>
        /// The parameter has the same name as its type, which C# allows. Inside the declaration the
        /// name refers to the argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(317)]
        void MoveInDirection([System.Runtime.InteropServices.In] EDirection EDirection);
        /// <summary>
        /// Begin and End are flags. BeginPosition and EndPosition below hold the matching doubles,
        /// and the interface keeps no link between the flags and the values.
        /// </summary>
        [System.Runtime.InteropServices.DispId(318)]
        bool Begin { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(318)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(318)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(319)]
        bool End { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(319)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(319)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(320)]
        int ScanBit { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(320)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(320)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(321)]
        double BeginPosition { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(321)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(321)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(322)]
        double EndPosition { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(322)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(322)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// LambdaBegin, LambdaEnd and LambdaSections mirror Begin, End and Sections as separate
        /// properties with their own DispIds.
        /// </summary>
        [System.Runtime.InteropServices.DispId(323)]
        bool LambdaBegin { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(323)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(323)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(324)]
        bool LambdaEnd { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(324)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(324)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(325)]
        int LambdaSections { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(325)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(325)] [param: System.Runtime.InteropServices.In] set; }

        /// <summary>
        /// All three ref arguments are In/Out, so the caller must pass initialized variables, and
        /// the object may write new values back into them. For example, a Replications variable
        /// holding 5 before the call holds whatever the object wrote after it, so callers should
        /// reread all three. TimeCalculation goes by value and is never written back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(326)]
        void SetTimePeriode([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref LCSTime Periode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref int Replications, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref LCSTime CompleteTime, ETimeCalculation TimeCalculation);
        /// <summary>
        /// The out parameters need no initial value, and each one is assigned by the COM call. They
        /// mirror the three ref values of SetTimePeriode.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(327)]
        void GetTimePeriode(out LCSTime Periode, out int Replications, out LCSTime CompleteTime);
        /// <summary>
        /// Same In/Out contract as SetTimePeriode, over four values. Periode, Lines, LinesPerPage
        /// and CompleteTime may all come back changed, so callers should reread them after the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(328)]
        void SetTLinePeriode([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref LCSTime Periode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref int Lines, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref int LinesPerPage, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref LCSTime CompleteTime, ETimeCalculation TimeCalculation);
        /// <summary>
        /// This returns one more value than SetTLinePeriode accepts: nPages is only read back here
        /// and cannot be set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(329)]
        void GetTLinePeriode(out LCSTime Periode, out int Lines, out int LinesPerPage, out int nPages, out LCSTime CompleteTime);
        /// <summary>
        /// This fills three doubles through out parameters, so the caller needs no initial values.
        /// The interface does not say which dimension each one holds beyond its order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(330)]
        void GetImageSize(out double pDim0, out double pDim1, out double pDim2);
        /// <summary>
        /// This sets the same position the Position property exposes, but adds a bWait flag that
        /// the property setter cannot pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(331)]
        void SetPosition([System.Runtime.InteropServices.In] double Pos, [System.Runtime.InteropServices.In] bool bWait);
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(332)]
        void EnableRoiScan([System.Runtime.InteropServices.In] bool bEnable);
        [System.Runtime.InteropServices.DispId(333)]
        int PanPercentage { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(333)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(333)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// EnableSequentialScan, AddSequentialMethod, RemoveSequentialMethod and
        /// SetSequentialScanMode are separate calls. The interface enforces no order among them,
        /// and nothing here rejects duplicate or unknown names.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(334)]
        void EnableSequentialScan([System.Runtime.InteropServices.In] bool bEnable);
        /// <summary>
        /// The name is marshalled as a BSTR. A null string crosses as a null BSTR, with no check on
        /// the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(335)]
        void AddSequentialMethod([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr), System.Runtime.InteropServices.In] string Val);
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(336)]
        void RemoveSequentialMethod([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr), System.Runtime.InteropServices.In] string Val);
        /// <summary>
        /// The mode goes by value and nothing comes back, so a caller learns the result only
        /// through later calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(337)]
        void SetSequentialScanMode(ESequentialMode eMode);
        [System.Runtime.InteropServices.DispId(338)]
        bool YLineSelection { [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(338)] get; [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(338)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// This takes only an enable flag. The interface offers no getter for the setting, so
        /// callers must keep track of what they last passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(339)]
        void EnableMaxXTLines([System.Runtime.InteropServices.In] bool bEnable);
    }
}
