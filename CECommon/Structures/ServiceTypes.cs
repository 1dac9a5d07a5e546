namespace CECommon.Structures
{
    /// <summary>
    /// Kind of a Brateria Windows service. Callers spell each kind in more than one way: the other
    /// spellings are the same value.
    /// </summary>
    public enum ServiceTypes
    {
        CEImportService,
        CEClassBuilderService,
        CEMonitorService,
        ImportService = CEImportService,
        Import = CEImportService,
        ClassBuilderService = CEClassBuilderService,
        MonitorService = CEMonitorService,
        Monitor = CEMonitorService
    }
}
