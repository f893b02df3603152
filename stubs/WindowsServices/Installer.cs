// Stand-in for the installers of System.Configuration.Install, whose AssemblyInstaller does nothing
// under Mono on Linux: it runs the installers of the assembly at Path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace System.Configuration.Install
{
    /// <summary>An installer that runs its child installers.</summary>
    public class Installer : Component
    {
        public List<Installer> Installers { get; } = new List<Installer>();

        public virtual void Install(IDictionary stateSaver) => Installers.ForEach(i => i.Install(stateSaver));

        public virtual void Commit(IDictionary savedState) => Installers.ForEach(i => i.Commit(savedState));

        public virtual void Uninstall(IDictionary savedState) => Installers.ForEach(i => i.Uninstall(savedState));
    }

    /// <summary>Runs the installers marked <c>[RunInstaller(true)]</c> in the assembly at <see cref="Path"/>.</summary>
    public class AssemblyInstaller : Installer
    {
        public string Path { get; set; }

        public bool UseNewContext { get; set; }

        public override void Install(IDictionary stateSaver)
        {
            LoadInstallers();
            base.Install(stateSaver);
        }

        public override void Commit(IDictionary savedState)
        {
            LoadInstallers();
            base.Commit(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            LoadInstallers();
            base.Uninstall(savedState);
        }

        private void LoadInstallers()
        {
            if (Installers.Count > 0)
                return;
            foreach (Type type in Assembly.LoadFrom(Path).GetTypes().Where(t => typeof(Installer).IsAssignableFrom(t) && !t.IsAbstract))
            {
                if (type.GetCustomAttribute<RunInstallerAttribute>()?.RunInstaller == true)
                    Installers.Add((Installer)Activator.CreateInstance(type));
            }
        }
    }
}
