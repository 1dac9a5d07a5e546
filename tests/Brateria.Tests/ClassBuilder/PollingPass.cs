using CEClassBuilder;
using CECommon.Structures;

namespace Brateria.Tests.ClassBuilder
{
    /// <summary>
    /// Entry point of the test assembly run as a program: `dotnet exec Brateria.Tests.dll
    /// serviceIndex` in a folder holding brateria.appsettings.json runs the class builder as CEImportUI's
    /// Execute button does, until the first pass has ended, then stops it. The polling loop reads
    /// the service index from the process's first argument, which the test host has not. The engine
    /// loader refuses without an engine licence, so the pass gets the stand-in's engine handed in.
    /// </summary>
    public static class PollingPass
    {
        public static void Main(string[] args)
        {
            EngineHolder.Holder.Engine = new FREngine.Engine();
            using var passEnded = new ManualResetEventSlim();
            var importer = new Importer(new ConsoleProgress<ProgressMessage>(p =>
            {
                Console.WriteLine(p.Text);
                if (p.Text.Contains("Next polling starting"))
                    passEnded.Set();
            }));
            importer.Execute(null);
            passEnded.Wait(TimeSpan.FromMinutes(2));
            importer.Stop();
            importer.ThreadWorker.Join();
        }
    }
}
