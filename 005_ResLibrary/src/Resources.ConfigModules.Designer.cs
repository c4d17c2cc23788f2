namespace ResLibrary {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Дял (MB):.
        /// </summary>
        internal static string ID_ConfigModuleDataContainer_LabelDiscSize {
            get {
                return ResourceManager.GetString("ID_ConfigModuleDataContainer_LabelDiscSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Локален СОМ порт:.
        /// </summary>
        internal static string ID_ConfigModuleDataContainer_LabelPortNumber {
            get {
                return ResourceManager.GetString("ID_ConfigModuleDataContainer_LabelPortNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файлови контейнер за транспорт (модули разпределени в няколко файла).
        /// </summary>
        internal static string ID_ConfigModuleDataContainer_MessageBox1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleDataContainer_MessageBox1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файлови контейнер.
        /// </summary>
        internal static string ID_ConfigModuleDataContainer_ModuleText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleDataContainer_ModuleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Електрофизиология.
        /// </summary>
        internal static string ID_ConfigModuleElektrophysiology_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleElektrophysiology_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Тип:.
        /// </summary>
        internal static string ID_ConfigModuleElektrophysiology_Type {
            get {
                return ResourceManager.GetString("ID_ConfigModuleElektrophysiology_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Версия:.
        /// </summary>
        internal static string ID_ConfigModuleElektrophysiology_Version {
            get {
                return ResourceManager.GetString("ID_ConfigModuleElektrophysiology_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Само електрод 1.
        /// </summary>
        internal static string ID_ConfigModuleEP_CheckBox1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_CheckBox1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Само електрод 2.
        /// </summary>
        internal static string ID_ConfigModuleEP_CheckBox2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_CheckBox2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AUX-Device 1.
        /// </summary>
        internal static string ID_ConfigModuleEP_CheckBox3 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_CheckBox3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AUX-Device 2.
        /// </summary>
        internal static string ID_ConfigModuleEP_CheckBox4 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_CheckBox4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Канал за тригер сигнал:.
        /// </summary>
        internal static string ID_ConfigModuleEP_Label1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_Label1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Кофигурация на електроди.
        /// </summary>
        internal static string ID_ConfigModuleEP_Label2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_Label2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Канали за освобождаване на тригер сигнал:.
        /// </summary>
        internal static string ID_ConfigModuleEP_Label3 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_Label3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Условия за изчакване оптичен тригер сигнал,като логическо ниво на тригер сигнала 1.
        /// </summary>
        internal static string ID_ConfigModuleEP_Label4 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_Label4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Форма на пулс.
        /// </summary>
        internal static string ID_ConfigModuleEP_LabelPulseForm {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_LabelPulseForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Канали за централен пулс:.
        /// </summary>
        internal static string ID_ConfigModuleEP_LabelTriggerChannel {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_LabelTriggerChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Добавка информация.
        /// </summary>
        internal static string ID_ConfigModuleEP_PanelAquisitionBox {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_PanelAquisitionBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Кофигурации на тригер сигнала.
        /// </summary>
        internal static string ID_ConfigModuleEP_PanelTriggerConfig {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_PanelTriggerConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Висок.
        /// </summary>
        internal static string ID_ConfigModuleEP_RadioButtonHigh {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_RadioButtonHigh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нисок.
        /// </summary>
        internal static string ID_ConfigModuleEP_RadioButtonLow {
            get {
                return ResourceManager.GetString("ID_ConfigModuleEP_RadioButtonLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Идентификация на хардуера:.
        /// </summary>
        internal static string ID_ConfigModuleFilter_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleFilter_HWIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Конфигурация на Филтърния модул.
        /// </summary>
        internal static string ID_ConfigModuleFilter_ModuleFilterText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleFilter_ModuleFilterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Филтър.
        /// </summary>
        internal static string ID_ConfigModuleFilter_ModuleText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleFilter_ModuleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AF6000.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_AF6000 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_AF6000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beam path.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_BeamPath {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_BeamPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Камера.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Camera {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Camera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Избор на хардуер.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Контролен панел.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_ControlPanel {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_ControlPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Багрила.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Dyes {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Dyes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Електрофизиология.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_ElectroPhysiology {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_ElectroPhysiology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Филтър.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Filter {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IPS-Маски.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_IPS_Mask {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_IPS_Mask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Лазер.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Laser {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Laser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Памет на данни.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Memory {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Memory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Микроскоп.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Microscope {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Microscope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обективи.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Objective {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Objective", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Скенер.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Scanner {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Scanner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Настройки.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Settings {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Позиционна маса.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Stage {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Stage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to STED.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_STED {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_STED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StepRunner.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_SuperZ {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_SuperZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Система.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_System {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_System", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TIRF.
        /// </summary>
        internal static string ID_ConfigModuleHardwareSelection_Tirf {
            get {
                return ResourceManager.GetString("ID_ConfigModuleHardwareSelection_Tirf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IPS-Маски.
        /// </summary>
        internal static string ID_ConfigModuleIPSMasks {
            get {
                return ResourceManager.GetString("ID_ConfigModuleIPSMasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Идентификация на хардуера:.
        /// </summary>
        internal static string ID_ConfigModuleLaser_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleLaser_HWIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Максимум:.
        /// </summary>
        internal static string ID_ConfigModuleLaser_LabelMax {
            get {
                return ResourceManager.GetString("ID_ConfigModuleLaser_LabelMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Минимум:.
        /// </summary>
        internal static string ID_ConfigModuleLaser_LabelMin {
            get {
                return ResourceManager.GetString("ID_ConfigModuleLaser_LabelMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Включете избрания лазер: {0}.
        /// </summary>
        internal static string ID_ConfigModuleLaser_MessageBox1_Part1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleLaser_MessageBox1_Part1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Мощността ще бъде порменена.
        /// </summary>
        internal static string ID_ConfigModuleLaser_MessageBox1_Part2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleLaser_MessageBox1_Part2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Конфигурация на лазер.
        /// </summary>
        internal static string ID_ConfigModuleLaser_ModuleText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleLaser_ModuleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Камера порт:.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_CameraPort {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_CameraPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Кофигурация на микроскопа.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Стандартна камера порт LSM AxioObserver:.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_DefaultCameraPort {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_DefaultCameraPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Стандартна камера порт LSM 510:.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_DefaultCameraPort1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_DefaultCameraPort1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Брой филтърни позиции:.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_FWDescription {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_FWDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нищо.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_LASNotAvailable {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_LASNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Лазерна контролен модул.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_MessageBox1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_MessageBox1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Във файловата система на LSM5 възникна грешка при опит за свободен достъп! Уверете се в това, че са свободни - LSM5.INI и LSM5EN.INI файловете.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_MessageBox2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_MessageBox2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Оптика с клапи(Spinning-Disk).
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_SpinningDiskCaption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_SpinningDiskCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Управление:.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_StartLASButton {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_StartLASButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Управление с лазерен модул LSM510(0/1):.
        /// </summary>
        internal static string ID_ConfigModuleMicroscope_StartLASLabel {
            get {
                return ResourceManager.GetString("ID_ConfigModuleMicroscope_StartLASLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Конфигурация на обективите.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Идентификация на хардуера:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_HWIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Корекция на 405 dot pinhole:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_Label405PinholeOptic {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_Label405PinholeOptic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Корекция на интерферометрия:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelCondPrismDic {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelCondPrismDic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Корекция за покривни стъклца:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelCoverglass {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelCoverglass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дълбочина на фокуса:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelFocusDepth {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelFocusDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Положение на фокуса:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelFocusOffset {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelFocusOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Свободна работна дистанция:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelFreeWorkingDistance {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelFreeWorkingDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Корекция на диференциален фазов контраст:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelICPrisms {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelICPrisms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immersion:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelImmersion {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelImmersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Увеличение:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelMagnification {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelMagnification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numerical Aperture:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelNumericalAperture {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelNumericalAperture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Описание обектив:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelObjDescription {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelObjDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Документ:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelOrderNumber {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelOrderNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Наименование:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelPhaseRing {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelPhaseRing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Разрешение(XY):.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelResolutionXY {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelResolutionXY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Разрешение(Z):.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelResolutionZ {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelResolutionZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Techniques:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelTechnique {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelTechnique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вид:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelType {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UV correction:.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_LabelUVCorrectionOptic {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_LabelUVCorrectionOptic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Името на файла не може да съдържа символ &apos;\&apos;!.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_MessageBox1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_MessageBox1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Необходимо е да попълните име на обектива!.
        /// </summary>
        internal static string ID_ConfigModuleObjectives_MessageBox2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleObjectives_MessageBox2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Контраст.
        /// </summary>
        internal static string ID_ConfigModulePanelBox_Contrast {
            get {
                return ResourceManager.GetString("ID_ConfigModulePanelBox_Contrast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Описание.
        /// </summary>
        internal static string ID_ConfigModulePanelBox_FrameAssignment {
            get {
                return ResourceManager.GetString("ID_ConfigModulePanelBox_FrameAssignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Осветеност.
        /// </summary>
        internal static string ID_ConfigModulePanelBox_FrameIllumination {
            get {
                return ResourceManager.GetString("ID_ConfigModulePanelBox_FrameIllumination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Хардуер описание.
        /// </summary>
        internal static string ID_ConfigModulePanelBox_HWDescription {
            get {
                return ResourceManager.GetString("ID_ConfigModulePanelBox_HWDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Модел:USB.
        /// </summary>
        internal static string ID_ConfigModulePanelBox_HWDescriptionUSB {
            get {
                return ResourceManager.GetString("ID_ConfigModulePanelBox_HWDescriptionUSB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сериен номер :USB.
        /// </summary>
        internal static string ID_ConfigModulePanelBox_HWDescriptionUSB1 {
            get {
                return ResourceManager.GetString("ID_ConfigModulePanelBox_HWDescriptionUSB1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Интензитет.
        /// </summary>
        internal static string ID_ConfigModulePanelBox_Intensity {
            get {
                return ResourceManager.GetString("ID_ConfigModulePanelBox_Intensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Избраните настройки ще върнат първоначалните.
        /// </summary>
        internal static string ID_ConfigModulePanelBox_MessageBox {
            get {
                return ResourceManager.GetString("ID_ConfigModulePanelBox_MessageBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Настройки от потребителите.
        /// </summary>
        internal static string ID_ConfigModulePersonalSelection_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModulePersonalSelection_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дисплей.
        /// </summary>
        internal static string ID_ConfigModulePersonalSelection_Display {
            get {
                return ResourceManager.GetString("ID_ConfigModulePersonalSelection_Display", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Мрежа.
        /// </summary>
        internal static string ID_ConfigModulePersonalSelection_Network {
            get {
                return ResourceManager.GetString("ID_ConfigModulePersonalSelection_Network", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Параметри.
        /// </summary>
        internal static string ID_ConfigModulePersonalSelection_Parameters {
            get {
                return ResourceManager.GetString("ID_ConfigModulePersonalSelection_Parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Принтер.
        /// </summary>
        internal static string ID_ConfigModulePersonalSelection_Printer {
            get {
                return ResourceManager.GetString("ID_ConfigModulePersonalSelection_Printer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Преки пътища.
        /// </summary>
        internal static string ID_ConfigModulePersonalSelection_Shortcuts {
            get {
                return ResourceManager.GetString("ID_ConfigModulePersonalSelection_Shortcuts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Потребител.
        /// </summary>
        internal static string ID_ConfigModulePersonalSelection_User {
            get {
                return ResourceManager.GetString("ID_ConfigModulePersonalSelection_User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Данни.
        /// </summary>
        internal static string ID_ConfigModuleSettings_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Резолюция.
        /// </summary>
        internal static string ID_ConfigModuleSettings_CaptionResolution {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_CaptionResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дебелина на памет(bit):.
        /// </summary>
        internal static string ID_ConfigModuleSettings_LabelBitDepth {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_LabelBitDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Брой линии:.
        /// </summary>
        internal static string ID_ConfigModuleSettings_LabelLineAverage {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_LabelLineAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online Max-Projection(само за LSM):.
        /// </summary>
        internal static string ID_ConfigModuleSettings_LabelOnlineMaxProjection {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_LabelOnlineMaxProjection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Зоми(%):.
        /// </summary>
        internal static string ID_ConfigModuleSettings_LabelPanningPercent {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_LabelPanningPercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Зоми(% само за Alrinor DMIRE):.
        /// </summary>
        internal static string ID_ConfigModuleSettings_LabelPanningText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_LabelPanningText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Линии.
        /// </summary>
        internal static string ID_ConfigModuleSettings_LineAverage {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_LineAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LineAverage трябва да бъде в интервала от 2 до 255!.
        /// </summary>
        internal static string ID_ConfigModuleSettings_MessageBox1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_MessageBox1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дебелината трябва да бъде 8, 10 или 12 bit!.
        /// </summary>
        internal static string ID_ConfigModuleSettings_MessageBox2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_MessageBox2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Шумоподтискане.
        /// </summary>
        internal static string ID_ConfigModuleSettings_NoiseReduction {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_NoiseReduction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online Max-Projection.
        /// </summary>
        internal static string ID_ConfigModuleSettings_OnlineMaxProjection {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_OnlineMaxProjection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Камериране ( само за LSM - Enable):.
        /// </summary>
        internal static string ID_ConfigModuleSettings_PanningCation {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_PanningCation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Оптимализиране за най-добро SNR.
        /// </summary>
        internal static string ID_ConfigModuleSettings_RadioNoise_BestSNR {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_RadioNoise_BestSNR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gain-зависим.
        /// </summary>
        internal static string ID_ConfigModuleSettings_RadioNoise_GainDependent {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_RadioNoise_GainDependent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Изключено.
        /// </summary>
        internal static string ID_ConfigModuleSettings_RadioNoise_Off {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSettings_RadioNoise_Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Спектрална база данни.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDatabase_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDatabase_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отказ.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ButtonDiscard {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ButtonDiscard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ред.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ButtonEdit {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ButtonEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вземи данни.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ButtonGetData {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ButtonGetData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Опресни.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ButtonRefresh {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ButtonRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Запиши.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ButtonSave {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ButtonSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сигнал.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ColumnSignal {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ColumnSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дължина на вълната.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ColumnWavelength {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ColumnWavelength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Контролен панел.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ControlPanel1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ControlPanel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ползун.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ControlPanel2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ControlPanel2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HW identifier:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_HWIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Коментар:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelComment {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copyright:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelCopyright {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelCopyright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Генериран от:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelCreator {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelCreator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Куб:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelCube {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelCube", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelDate {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Измерване:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelEmission {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelEmission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Възбуждане:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelExcitation {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelExcitation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Пълно име:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelFullName {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelFullName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Име:.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_LabelName {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_LabelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Изтрии.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MenuDelete {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MenuDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ново име.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MenuNew {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MenuNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Устройствата трябва да бъдат включени и свързани посредством LSM 5 Software!.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MessageBox1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MessageBox1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Днешната дата е незаконна!.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MessageBox2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MessageBox2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Посоченото име вече съществува в базата данни. Препоръчва се използването на уникални имена за спектралните профили!.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MessageBox3 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MessageBox3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Файлът не може да се отвори за достъп!.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MessageBox4 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MessageBox4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Данни за откритият спектрален профил за компонент {0}, посоченият спектрален профил &quot;{1}&quot; ще бъде изтрит{2}.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MessageBox5_Part1 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MessageBox5_Part1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to永久的から.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MessageBox5_Part2 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MessageBox5_Part2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to . Това не може да подлежи на възстановяване. Сигурни ли сте?.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MessageBox5_Part3 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MessageBox5_Part3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Моля, определете името на спектъра!.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_MessageBox6 {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_MessageBox6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Спектрална база данни.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_ModuleText {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_ModuleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized copyright notice.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_TextBoxCopyright {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_TextBoxCopyright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Калибровка на сигнали.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_TextBoxCreator {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_TextBoxCreator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нов спектрален профил.
        /// </summary>
        internal static string ID_ConfigModuleSpectralDB_TextBoxName {
            get {
                return ResourceManager.GetString("ID_ConfigModuleSpectralDB_TextBoxName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Позиционна маса.
        /// </summary>
        internal static string ID_ConfigModuleStage_Caption {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Индетификатор:.
        /// </summary>
        internal static string ID_ConfigModuleStage_HWIdentifier {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_HWIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Използвай основни оси:.
        /// </summary>
        internal static string ID_ConfigModuleStage_LabelAxes {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelAxes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Закъснение на печатане на съобщения:.
        /// </summary>
        internal static string ID_ConfigModuleStage_LabelDelay {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to µB.
        /// </summary>
        internal static string ID_ConfigModuleStage_LabelDelayUnit {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelDelayUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обръщай ос:.
        /// </summary>
        internal static string ID_ConfigModuleStage_LabelFlipAxes {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelFlipAxes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Стійка покупки:.
        /// </summary>
        internal static string ID_ConfigModuleStage_LabelOverlap {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelOverlap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to µm.
        /// </summary>
        internal static string ID_ConfigModuleStage_LabelStageOverlapUnit {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelStageOverlapUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ос на стойка X:.
        /// </summary>
        internal static string ID_ConfigModuleStage_LabelStageOverlapX {
            get {
                return ResourceManager.GetString("ID_ConfigModuleStage_LabelStageOverlapX", resourceCulture);
            }
        }
    }
}
