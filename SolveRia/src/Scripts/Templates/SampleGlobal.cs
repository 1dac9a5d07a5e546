using CECommon.Interfaces;

/// <summary>
/// Global functions of the scripts: BatchLoaded and BatchClosed are called with each batch.
/// </summary>
public class SampleGlobal
{
    public void BatchLoaded(IDocumentProcess batch)
    {
    }

    public void BatchClosed(IDocumentProcess batch)
    {
    }
}
