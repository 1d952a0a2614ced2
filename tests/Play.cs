using System.IO;
using CarromHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CarromTests
{
    /// <summary>A run of the host on a scene: typed commands in, printed lines out.</summary>
    class Play
    {
        readonly StringWriter output = new StringWriter();
        readonly Host host = new Host();

        public Play(string scene)
        {
            Debug.Output = output;
            host.Start(scene);
        }

        public bool Quit { get { return host.Quit; } }

        /// <summary>Runs the lines and returns what they printed.</summary>
        public string Run(params string[] lines)
        {
            int mark = output.GetStringBuilder().Length;
            foreach (string line in lines) host.Run(line);
            return output.ToString().Substring(mark);
        }

        public static T Get<T>(string name) where T : class { return Host.Find(name).GetComponent<T>(); }
        public static GameObject Object(string name) { return Host.Find(name); }
    }
}
