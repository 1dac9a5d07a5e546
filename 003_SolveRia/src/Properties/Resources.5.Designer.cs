namespace SolveRia.Properties {
    using System;
    
    
    public partial class Resources {
        /// <summary>
        ///   Looks up a localized string similar to Field Marking Type.
        /// </summary>
        public static string ICREngineViewAbby_FieldMarkingType {
            get {
                return ResourceManager.GetString("ICREngineViewAbby_FieldMarkingType", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Field marking type that will be used by ICR..
        /// </summary>
        public static string ICREngineViewAbby_FieldMarkingType_ToolTip {
            get {
                return ResourceManager.GetString("ICREngineViewAbby_FieldMarkingType_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Pattern.
        /// </summary>
        public static string ICREngineViewAbby_Pattern {
            get {
                return ResourceManager.GetString("ICREngineViewAbby_Pattern", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Pattern to be used by ICR..
        /// </summary>
        public static string ICREngineViewAbby_Pattern_ToolTip {
            get {
                return ResourceManager.GetString("ICREngineViewAbby_Pattern_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to ICR Engine.
        /// </summary>
        public static string ICRSettingsView_ICREngine {
            get {
                return ResourceManager.GetString("ICRSettingsView_ICREngine", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string ICRSettingsView_Title {
            get {
                return ResourceManager.GetString("ICRSettingsView_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Blank page detection.
        /// </summary>
        public static string ImageCleanupAdvancedView_BlankPageDetection_Title {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_BlankPageDetection_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Correct Geometrical Distortions.
        /// </summary>
        public static string ImageCleanUpAdvancedView_CameraOCR_CorrectGeometricalDistortions {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_CameraOCR_CorrectGeometricalDistortions", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Has Large Characters.
        /// </summary>
        public static string ImageCleanUpAdvancedView_CameraOCR_HasLargeCharacters {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_CameraOCR_HasLargeCharacters", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Remove Motion Blur.
        /// </summary>
        public static string ImageCleanUpAdvancedView_CameraOCR_RemoveMotionBlur {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_CameraOCR_RemoveMotionBlur", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Remove Noise.
        /// </summary>
        public static string ImageCleanUpAdvancedView_CameraOCR_RemoveNoise {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_CameraOCR_RemoveNoise", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Specific Algorithms for Camera-based OCR.
        /// </summary>
        public static string ImageCleanUpAdvancedView_CameraOCR_Title {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_CameraOCR_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Hue.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ColorFiltering__Hue {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ColorFiltering__Hue", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Invert Image.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ColorFiltering_InvertImage {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ColorFiltering_InvertImage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Remove Objects.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ColorFiltering_RemoveObjects {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ColorFiltering_RemoveObjects", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to S boundary.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ColorFiltering_SBoundary {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ColorFiltering_SBoundary", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Suppress Color.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ColorFiltering_SuppressColor {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ColorFiltering_SuppressColor", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Color Filtering.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ColorFiltering_Title {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ColorFiltering_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Enable.
        /// </summary>
        public static string ImageCleanupAdvancedView_Enable {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_Enable", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Correct Orientation.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_CorrectOrientation {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_CorrectOrientation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Correct Resolution.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_CorrectResolution {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_CorrectResolution", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Restore the right resolution if it has been distorted..
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_CorrectResolution_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_CorrectResolution_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Crop Image.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_CropImage {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_CropImage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Deskew Image.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_DeskewImage {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_DeskewImage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to DPI.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_DPI {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_DPI", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Enhance Local Contrast.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_EnhanceLocalContrast {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_EnhanceLocalContrast", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Points.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_Points {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_Points", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Remove Garbage.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_RemoveGarbage {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_RemoveGarbage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to A Zone has to exist on the image with the Id &apos;Sep&apos; and the Type Image Background (=4).
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_RemoveGarbage_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_RemoveGarbage_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Image Cleanup.
        /// </summary>
        public static string ImageCleanUpAdvancedView_ImageCleanup_Title {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_ImageCleanup_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Image Export.
        /// </summary>
        public static string ImageCleanupAdvancedView_ImageExport_Title {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_ImageExport_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Image Replacement.
        /// </summary>
        public static string ImageCleanupAdvancedView_ImageReplacement {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_ImageReplacement", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Global setting. Activate this function to ensure that only one reprocessing is carried out per image..
        /// </summary>
        public static string ImageCleanupAdvancedView_ImageReplacement_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_ImageReplacement_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Max. Percentage of Black Pixels.
        /// </summary>
        public static string ImageCleanupAdvancedView_MaxBlack {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_MaxBlack", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Max percentage of black pixels in blank pages.
        /// </summary>
        public static string ImageCleanupAdvancedView_MaxBlack_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_MaxBlack_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Max. Characters.
        /// </summary>
        public static string ImageCleanupAdvancedView_MaxCharacters {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_MaxCharacters", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Max. number of identified characters in blank pages.
        /// </summary>
        public static string ImageCleanupAdvancedView_MaxCharacters_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_MaxCharacters_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Max. Objects.
        /// </summary>
        public static string ImageCleanupAdvancedView_MaxObjects {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_MaxObjects", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of blank objects.
        /// </summary>
        public static string ImageCleanupAdvancedView_MaxObjects_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_MaxObjects_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Validation Image.
        /// </summary>
        public static string ImageCleanupAdvancedView_ValidationImage {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_ValidationImage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Global setting. Activate this function to ensure that a Validation Image is generated for the image..
        /// </summary>
        public static string ImageCleanupAdvancedView_ValidationImage_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanupAdvancedView_ValidationImage_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Convert To BW.
        /// </summary>
        public static string ImageCleanUpAdvancedView_VisualEnhancements_ConvertToBW {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_VisualEnhancements_ConvertToBW", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Enable Dithering.
        /// </summary>
        public static string ImageCleanUpAdvancedView_VisualEnhancements_EnableDithering {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_VisualEnhancements_EnableDithering", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Equalize Brightness.
        /// </summary>
        public static string ImageCleanUpAdvancedView_VisualEnhancements_EqualizeBrightness {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_VisualEnhancements_EqualizeBrightness", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Smooth Texture.
        /// </summary>
        public static string ImageCleanUpAdvancedView_VisualEnhancements_SmoothTexture {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_VisualEnhancements_SmoothTexture", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Visual Enhancements.
        /// </summary>
        public static string ImageCleanUpAdvancedView_VisualEnhancements_Title {
            get {
                return ResourceManager.GetString("ImageCleanUpAdvancedView_VisualEnhancements_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Auto Rotate.
        /// </summary>
        public static string ImageCleanUpView_AutoRotate {
            get {
                return ResourceManager.GetString("ImageCleanUpView_AutoRotate", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Border Removal.
        /// </summary>
        public static string ImageCleanUpView_BorderRemoval {
            get {
                return ResourceManager.GetString("ImageCleanUpView_BorderRemoval", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to B/W Conversion Method.
        /// </summary>
        public static string ImageCleanUpView_BWConversionMethod {
            get {
                return ResourceManager.GetString("ImageCleanUpView_BWConversionMethod", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Method to be used for B&amp;W conversion.
        /// </summary>
        public static string ImageCleanUpView_BWConversionMethod_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpView_BWConversionMethod_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Color Mode.
        /// </summary>
        public static string ImageCleanUpView_ColorMode {
            get {
                return ResourceManager.GetString("ImageCleanUpView_ColorMode", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Color-Mode supported by the ICP.
        /// </summary>
        public static string ImageCleanUpView_ColorMode_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpView_ColorMode_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Application.
        /// </summary>
        public static string ImageCleanUpView_CommandlineApplication {
            get {
                return ResourceManager.GetString("ImageCleanUpView_CommandlineApplication", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Path to Directory.
        /// </summary>
        public static string ImageCleanUpView_CommandlineApplication_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpView_CommandlineApplication_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Arguments.
        /// </summary>
        public static string ImageCleanUpView_CommandlineArguments {
            get {
                return ResourceManager.GetString("ImageCleanUpView_CommandlineArguments", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Arguments to call the application.
        /// </summary>
        public static string ImageCleanUpView_CommandlineArguments_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpView_CommandlineArguments_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to External Processing.
        /// </summary>
        public static string ImageCleanUpView_CommandlineProcessing {
            get {
                return ResourceManager.GetString("ImageCleanUpView_CommandlineProcessing", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Density.
        /// </summary>
        public static string ImageCleanUpView_Density {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Density", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Modify image density.
        /// </summary>
        public static string ImageCleanUpView_Density_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Density_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Deskew.
        /// </summary>
        public static string ImageCleanUpView_Deskew {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Deskew", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Despeckle.
        /// </summary>
        public static string ImageCleanUpView_Despeckle {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Despeckle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string ImageCleanUpView_Edit {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Edit", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Horizontal Line Removal.
        /// </summary>
        public static string ImageCleanUpView_HorizontalLineRemoval {
            get {
                return ResourceManager.GetString("ImageCleanUpView_HorizontalLineRemoval", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Internal Processing.
        /// </summary>
        public static string ImageCleanUpView_InternalProcessing {
            get {
                return ResourceManager.GetString("ImageCleanUpView_InternalProcessing", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Max. Height.
        /// </summary>
        public static string ImageCleanUpView_MaxHeight {
            get {
                return ResourceManager.GetString("ImageCleanUpView_MaxHeight", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Max. Width.
        /// </summary>
        public static string ImageCleanUpView_MaxWidth {
            get {
                return ResourceManager.GetString("ImageCleanUpView_MaxWidth", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Predefined Processing.
        /// </summary>
        public static string ImageCleanUpView_PredefinedProcessing {
            get {
                return ResourceManager.GetString("ImageCleanUpView_PredefinedProcessing", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Only execute this function if image is not predefined..
        /// </summary>
        public static string ImageCleanUpView_PredefinedProcessing_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpView_PredefinedProcessing_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Resample.
        /// </summary>
        public static string ImageCleanUpView_Resample {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Resample", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Maximum pixel-count allowed for image..
        /// </summary>
        public static string ImageCleanUpView_ResampleLimit_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpView_ResampleLimit_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Rescale.
        /// </summary>
        public static string ImageCleanUpView_Rescale {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Rescale", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Rotation.
        /// </summary>
        public static string ImageCleanUpView_Rotation {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Rotation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Angle to rotate image.
        /// </summary>
        public static string ImageCleanUpView_Rotation_ToolTip {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Rotation_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Scale to Size.
        /// </summary>
        public static string ImageCleanUpView_ScaleToSize {
            get {
                return ResourceManager.GetString("ImageCleanUpView_ScaleToSize", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Streak Removal.
        /// </summary>
        public static string ImageCleanUpView_StreakRemoval {
            get {
                return ResourceManager.GetString("ImageCleanUpView_StreakRemoval", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Main Image.
        /// </summary>
        public static string ImageCleanUpView_Title {
            get {
                return ResourceManager.GetString("ImageCleanUpView_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Vertical Line Removal.
        /// </summary>
        public static string ImageCleanUpView_VerticalLineRemoval {
            get {
                return ResourceManager.GetString("ImageCleanUpView_VerticalLineRemoval", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Host name, e.g. IMAPS:// or IMAP://.
        /// </summary>
        public static string ImapView_ConnectionSettings_HostName {
            get {
                return ResourceManager.GetString("ImapView_ConnectionSettings_HostName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Import unread messages only.
        /// </summary>
        public static string ImapView_ConnectionSettings_ImportUnreadMessagesOnly {
            get {
                return ResourceManager.GetString("ImapView_ConnectionSettings_ImportUnreadMessagesOnly", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Only unread messages are imported, irrespective of how the message is handled.
        /// </summary>
        public static string ImapView_ConnectionSettings_ImportUnreadMessagesOnly_ToolTip {
            get {
                return ResourceManager.GetString("ImapView_ConnectionSettings_ImportUnreadMessagesOnly_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string ImapView_ConnectionSettings_Port {
            get {
                return ResourceManager.GetString("ImapView_ConnectionSettings_Port", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Proxy.
        /// </summary>
        public static string ImapView_ConnectionSettings_ProxyServer {
            get {
                return ResourceManager.GetString("ImapView_ConnectionSettings_ProxyServer", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Proxy server.
        /// </summary>
        public static string ImapView_ConnectionSettings_ProxyServer_ToolTip {
            get {
                return ResourceManager.GetString("ImapView_ConnectionSettings_ProxyServer_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Connection Settings.
        /// </summary>
        public static string ImapView_ConnectionSettings_Title {
            get {
                return ResourceManager.GetString("ImapView_ConnectionSettings_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Message Handling.
        /// </summary>
        public static string ImportSettingsView_MessageHandling {
            get {
                return ResourceManager.GetString("ImportSettingsView_MessageHandling", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Defines an additional type of processing to be used (i.e. whether the message.
        /// </summary>
        public static string ImportSettingsView_MessageHandling_ToolTip {
            get {
                return ResourceManager.GetString("ImportSettingsView_MessageHandling_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Conversion.
        /// </summary>
        public static string JpegConversionView_Title {
            get {
                return ResourceManager.GetString("JpegConversionView_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Authentication.
        /// </summary>
        public static string KcAuthenticationView_Authentication_Title {
            get {
                return ResourceManager.GetString("KcAuthenticationView_Authentication_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to As defined in Kofax Capture Conn.
        /// </summary>
        public static string KcAuthenticationView_AuthenticationMode_Conn_KofaxCaptureUserProfile {
            get {
                return ResourceManager.GetString("KcAuthenticationView_AuthenticationMode_Conn_KofaxCaptureUserProfile", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to As defined in Kofax Capture Conn.
        /// </summary>
        public static string KcAuthenticationView_AuthenticationMode_Conn_WindowsCredentials {
            get {
                return ResourceManager.GetString("KcAuthenticationView_AuthenticationMode_Conn_WindowsCredentials", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string KcAuthenticationView_AuthenticationMode_Password {
            get {
                return ResourceManager.GetString("KcAuthenticationView_AuthenticationMode_Password", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Authentication Mode.
        /// </summary>
        public static string KcAuthenticationView_AuthenticationMode_Title {
            get {
                return ResourceManager.GetString("KcAuthenticationView_AuthenticationMode_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to User Name.
        /// </summary>
        public static string KcAuthenticationView_AuthenticationMode_UserName {
            get {
                return ResourceManager.GetString("KcAuthenticationView_AuthenticationMode_UserName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch Fields.
        /// </summary>
        public static string KcFieldMapping_BatchFields {
            get {
                return ResourceManager.GetString("KcFieldMapping_BatchFields", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Document Fields.
        /// </summary>
        public static string KcFieldMapping_DocumentFields {
            get {
                return ResourceManager.GetString("KcFieldMapping_DocumentFields", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Folder Fields.
        /// </summary>
        public static string KcFieldMapping_FolderFields {
            get {
                return ResourceManager.GetString("KcFieldMapping_FolderFields", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch Fields.
        /// </summary>
        public static string KcSettingsView_BatchFields {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchFields", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string KcSettingsView_BatchSettings_BatchDescription {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_BatchDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch description.
        /// </summary>
        public static string KcSettingsView_BatchSettings_BatchDescription_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_BatchDescription_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch Name Format.
        /// </summary>
        public static string KcSettingsView_BatchSettings_BatchnameFormat {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_BatchnameFormat", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Provides formatting instructions for the creation of a new batch with batch prefix and suffix..
        /// </summary>
        public static string KcSettingsView_BatchSettings_BatchnameFormat_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_BatchnameFormat_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch Priority.
        /// </summary>
        public static string KcSettingsView_BatchSettings_BatchPriority {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_BatchPriority", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch priority.
        /// </summary>
        public static string KcSettingsView_BatchSettings_BatchPriority_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_BatchPriority_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Timeout (in sec).
        /// </summary>
        public static string KcSettingsView_BatchSettings_Timeout {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_Timeout", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Timeout (in sec).
        /// </summary>
        public static string KcSettingsView_BatchSettings_Timeout_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_Timeout_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Enable automatic separation if fields are mismatched.
        /// </summary>
        public static string KcSettingsView_BatchSettings_EnableAutomaticSeparationAndFormId {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_EnableAutomaticSeparationAndFormId", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Enable Automatic Separation since mismatched Fields and wants to by pass mismatched fields behavior..
        /// </summary>
        public static string KcSettingsView_BatchSettings_EnableAutomaticSeparationAndFormId_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_EnableAutomaticSeparationAndFormId_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch Settings.
        /// </summary>
        public static string KcSettingsView_BatchSettings_Title {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchSettings_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch Class.
        /// </summary>
        public static string KcSettingsView_BatchStructure_BatchClass {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_BatchClass", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch class to be used.
        /// </summary>
        public static string KcSettingsView_BatchStructure_BatchClass_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_BatchClass_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Document Class.
        /// </summary>
        public static string KcSettingsView_BatchStructure_DocumentClass {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_DocumentClass", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Document class to be used.
        /// </summary>
        public static string KcSettingsView_BatchStructure_DocumentClass_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_DocumentClass_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Folder Class.
        /// </summary>
        public static string KcSettingsView_BatchStructure_FolderClass {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_FolderClass", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Folder class to be used.
        /// </summary>
        public static string KcSettingsView_BatchStructure_FolderClass_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_FolderClass_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Form Type.
        /// </summary>
        public static string KcSettingsView_BatchStructure_FormType {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_FormType", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Form Type to be used.
        /// </summary>
        public static string KcSettingsView_BatchStructure_FormType_ToolTip {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_FormType_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Batch Structure.
        /// </summary>
        public static string KcSettingsView_BatchStructure_Title {
            get {
                return ResourceManager.GetString("KcSettingsView_BatchStructure_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Document Fields.
        /// </summary>
        public static string KcSettingsView_DocumentFields {
            get {
                return ResourceManager.GetString("KcSettingsView_DocumentFields", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Handling Of Messages With Mismatched Fields.
        /// </summary>
        public static string KcSettingsView_ErrorHandling_HandlingOfMessagesWithMismatchedFields {
            get {
                return ResourceManager.GetString("KcSettingsView_ErrorHandling_HandlingOfMessagesWithMismatchedFields", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Error Handling.
        /// </summary>
        public static string KcSettingsView_ErrorHandling_Title {
            get {
                return ResourceManager.GetString("KcSettingsView_ErrorHandling_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Folder Fields.
        /// </summary>
        public static string KcSettingsView_FolderFields {
            get {
                return ResourceManager.GetString("KcSettingsView_FolderFields", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        public static string LicenseView_File {
            get {
                return ResourceManager.GetString("LicenseView_File", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Import License.
        /// </summary>
        public static string LicenseView_ImportLicence {
            get {
                return ResourceManager.GetString("LicenseView_ImportLicence", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Import license file.
        /// </summary>
        public static string LicenseView_ImportLicence_ToolTip {
            get {
                return ResourceManager.GetString("LicenseView_ImportLicence_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Addons.
        /// </summary>
        public static string LicenseView_LicenseInformation_Addons {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_Addons", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Remaining Volume.
        /// </summary>
        public static string LicenseView_LicenseInformation_AvailableVolume {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_AvailableVolume", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to End User.
        /// </summary>
        public static string LicenseView_LicenseInformation_EndUser {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_EndUser", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Available Import Types.
        /// </summary>
        public static string LicenseView_LicenseInformation_ImportTypes {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_ImportTypes", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to License Number.
        /// </summary>
        public static string LicenseView_LicenseInformation_LicenseNumber {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_LicenseNumber", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copy license number.
        /// </summary>
        public static string LicenseView_LicenseInformation_LicenseNumberCopy_ToolTip {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_LicenseNumberCopy_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to One Time Volume.
        /// </summary>
        public static string LicenseView_LicenseInformation_OneTimeUse {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_OneTimeUse", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Refreshing Period.
        /// </summary>
        public static string LicenseView_LicenseInformation_RefreshingPeriod {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_RefreshingPeriod", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Reseller.
        /// </summary>
        public static string LicenseView_LicenseInformation_Reseller {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_Reseller", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string LicenseView_LicenseInformation_Status {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_Status", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to License Information.
        /// </summary>
        public static string LicenseView_LicenseInformation_Title {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Total Volume.
        /// </summary>
        public static string LicenseView_LicenseInformation_TotalVolume {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_TotalVolume", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string LicenseView_LicenseInformation_Type {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_Type", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Used.
        /// </summary>
        public static string LicenseView_LicenseInformation_UsedVolume {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_UsedVolume", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Recurring Volume.
        /// </summary>
        public static string LicenseView_LicenseInformation_YearlyVolume {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformation_YearlyVolume", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Abbyy.
        /// </summary>
        public static string LicenseView_LicenseInformationAbbyy_Title {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformationAbbyy_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Designer.
        /// </summary>
        public static string LicenseView_LicenseInformationDesignerAbbyy_Title {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformationDesignerAbbyy_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Invoice AI.
        /// </summary>
        public static string LicenseView_LicenseInformationInvoice_Title {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformationInvoice_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Brateria.
        /// </summary>
        public static string LicenseView_LicenseInformationBrateria_Title {
            get {
                return ResourceManager.GetString("LicenseView_LicenseInformationBrateria_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to License Types.
        /// </summary>
        public static string LicenseView_LicenseTypes {
            get {
                return ResourceManager.GetString("LicenseView_LicenseTypes", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to License File Location.
        /// </summary>
        public static string LicenseView_Location {
            get {
                return ResourceManager.GetString("LicenseView_Location", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Presents the location of the current license. Open license file at its current location..
        /// </summary>
        public static string LicenseView_Location_ToolTip {
            get {
                return ResourceManager.GetString("LicenseView_Location_ToolTip", resourceCulture);
            }
        }
        public static string LicenseView_Mail {
            get {
                return ResourceManager.GetString("LicenseView_Mail", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Refresh License.
        /// </summary>
        public static string LicenseView_RefreshLicense {
            get {
                return ResourceManager.GetString("LicenseView_RefreshLicense", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Refresh license information.
        /// </summary>
        public static string LicenseView_RefreshLicense_ToolTip {
            get {
                return ResourceManager.GetString("LicenseView_RefreshLicense_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Request License.
        /// </summary>
        public static string LicenseView_RequestLicense {
            get {
                return ResourceManager.GetString("LicenseView_RequestLicense", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Send email with file attached to request a new license..
        /// </summary>
        public static string LicenseView_RequestLicense_ToolTip {
            get {
                return ResourceManager.GetString("LicenseView_RequestLicense_ToolTip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Dear Customer, the available volume capacity for your one time volume purchase is running out. Please get in contact with your consultant for an offer. Kind regards, your consultant at.
        /// </summary>
        public static string LicenseView_SendOneTimeVolumeWarning {
            get {
                return ResourceManager.GetString("LicenseView_SendOneTimeVolumeWarning", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Dear Customer, the available volume capacity for your recurring volume is running out. Please get in contact with your consultant for an offer. Kind regards, your consultant at.
        /// </summary>
        public static string LicenseView_SendRecurringVolumeWarning {
            get {
                return ResourceManager.GetString("LicenseView_SendRecurringVolumeWarning", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Alert sent from SolveRia.
        /// </summary>
        public static string LicenseView_SendVolumeWarning {
            get {
                return ResourceManager.GetString("LicenseView_SendVolumeWarning", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to License.
        /// </summary>
        public static string LicenseView_Title {
            get {
                return ResourceManager.GetString("LicenseView_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Volume Alert.
        /// </summary>
        public static string LicenseView_VolumeAlert_Title {
            get {
                return ResourceManager.GetString("LicenseView_VolumeAlert_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string LicenseView_VolumeAlert_To {
            get {
                return ResourceManager.GetString("LicenseView_VolumeAlert_To", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        public static string LicenseView_VolumeUsage_From {
            get {
                return ResourceManager.GetString("LicenseView_VolumeUsage_From", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Import Type.
        /// </summary>
        public static string LicenseView_VolumeUsage_ImportType {
            get {
                return ResourceManager.GetString("LicenseView_VolumeUsage_ImportType", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string LicenseView_VolumeUsage_Show {
            get {
                return ResourceManager.GetString("LicenseView_VolumeUsage_Show", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Volume Usage.
        /// </summary>
        public static string LicenseView_VolumeUsage_Title {
            get {
                return ResourceManager.GetString("LicenseView_VolumeUsage_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string LicenseView_VolumeUsage_To {
            get {
                return ResourceManager.GetString("LicenseView_VolumeUsage_To", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Volume.
        /// </summary>
        public static string LicenseView_VolumeUsage_Volume {
            get {
                return ResourceManager.GetString("LicenseView_VolumeUsage_Volume", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string LocalDataBaseView_ImportOptions_Title {
            get {
                return ResourceManager.GetString("LocalDataBaseView_ImportOptions_Title", resourceCulture);
            }
        }
    }
}
