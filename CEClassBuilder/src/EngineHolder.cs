/*
 * Keeps one shared holder for the engine loader, the engine, a classification engine and a model.
 * Reading Engine loads the engine the first time, using the out-of-process loader and the licence
 * settings from FreConfig. ClassificationEngine is created from that engine the first time it is
 * read. UnloadEngine drops every reference, so the next read of Engine loads a fresh engine.
 */
using FREngine;
using System;

namespace CEClassBuilder
{
    public class EngineHolder
    {
        private IEngineLoader engineLoader;
        private IEngine engine;
        private IClassificationEngine classificationEngine;
        private IModel model;

        private static EngineHolder instance;

        /// <summary>
        /// The constructor is private, so Holder is the only way to get an instance.
        /// </summary>
        private EngineHolder()
        {
        }
        
        public static EngineHolder Holder
        {
            get
            {
                if (instance == null)
                {
                    instance = new EngineHolder();
                }

                return instance;
            }
        }

        public IEngine Engine
        {
            get
            {
                if (engine == null)
                {
                    loadEngine();
                    // The reset runs only after a real load, not when an engine is handed in
                    // through the setter.
                    FloatingPointHelper.Reset();
                }

                return engine;
            }
            // The tests hand in an engine here: without an engine licence the loader refuses.
            internal set
            {
                engine = value;
            }
        }

        private void loadEngine()
        {
            if (engineLoader == null)
            {
                // The loader is kept and reused on later loads until UnloadEngine clears it.
                engineLoader = new FREngine.OutprocLoaderClass();
            }

            string customerID = FreConfig.GetCustomerProjectId();
            string licensePath = FreConfig.GetLicensePath();
            string licensePassword = FreConfig.GetLicensePassword();

            this.engine = this.engineLoader.InitializeEngine(customerID, licensePath, licensePassword, "", "", false);
        }

        public IClassificationEngine ClassificationEngine
        {
            get
            {
                if (this.classificationEngine == null)
                {
                    // Reading Engine here loads the engine first if none is held yet.
                    this.classificationEngine = Engine.CreateClassificationEngine();
                }

                return this.classificationEngine;
            }
        }

        public IModel Model
        {
            get
            {
                return this.model;
            }
            // The holder only stores the model, and UnloadEngine clears it.
            set
            {
                this.model = value;
            }
        }

        public void UnloadEngine()
        {
            this.engine = null;
            this.classificationEngine = null;
            this.model = null;

            // Collecting and waiting for finalizers lets the runtime release the dropped engine
            // objects before the loader is unloaded.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (this.engineLoader != null)
            {
                this.engineLoader.ExplicitlyUnload();
                this.engineLoader = null;

                // A second collection picks up what became unreachable once the loader itself was
                // dropped.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }
}
