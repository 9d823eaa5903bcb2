/*
 * Gives scene tests a shared base: each test starts a server on a free loopback port, points the
 * scene URL at it, resets the engine and registers scenes. Helpers load a scene and run one frame,
 * run console commands, find objects, read values from the show listing and capture console
 * output. Disposing stops the server, then fails the test if the engine recorded errors. Tests run
 * one at a time because engine state, the scene URL and the console are static.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test: a fresh engine and a fresh server stand-in on a free loopback port.</summary>
    public abstract class Scene : IDisposable
    {
        readonly FarmServer.Server server;

        protected Scene()
        {
            // Port 0 lets the OS pick a free port; the probe is stopped so the server can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new FarmServer.Server(port).Start();
            Example.Scenes.rootUrl = "http://127.0.0.1:" + port + "/farmsystem/interfaces/mainclient.action?json_data=";
            Engine.Reset();
            Example.Scenes.Register();
        }

        public void Dispose()
        {
            server.Stop();
            // Runs after the server stops, so a failing assert still frees the port.
            Assert.Empty(Engine.errors);
        }

        protected static void Load(string scene)
        {
            Engine.LoadNow(scene);
            Engine.Frame();
        }

        protected static void Do(params string[] commands)
        {
            foreach (string command in commands) Example.Program.Run(command);
        }

        protected static GameObject Find(string name) { return Engine.Find(name); }

        protected static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }

        /// <summary>What show prints for that name (the first such line), or null.</summary>
        protected static string Shown(string name)
        {
            // For name "Score", the line "Score: 10" yields "10".
            string line = Example.Program.Show().Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
            return line?.Substring(name.Length + 2);
        }

        /// <summary>What the game printed while the action ran.</summary>
        protected static string Output(Action action)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally so a throwing action can't leave later output going into
                // this buffer.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        protected static void LogIn()
        {
            Load("login");
            Do("type PhoneNum 13800000000", "type PassWord 123456", "click loginButton", "wait 0.1");
        }
    }
}
