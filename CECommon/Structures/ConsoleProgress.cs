using System;

namespace CECommon.Structures
{
    /// <summary>
    /// Progress that calls its handler at once on the reporting thread, so that messages keep
    /// their order (Progress&lt;T&gt; posts them to the synchronisation context instead).
    /// </summary>
    public class ConsoleProgress<T> : IProgress<T>
    {
        private readonly Action<T> handler;

        public ConsoleProgress(Action<T> handler)
        {
            this.handler = handler;
        }

        public void Report(T value)
        {
            this.handler(value);
        }
    }
}
