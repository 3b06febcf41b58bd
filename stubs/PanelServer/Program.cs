// Stand-in server for the panel API and the portal's hub: dotnet run --project stubs/PanelServer [-- dataFile apiPort hubPort]
using System;
using System.IO;
using System.Threading;
using PanelServer;

var dataFile = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "panel.json");
var apiPort = args.Length > 1 ? int.Parse(args[1]) : 80;
var hubPort = args.Length > 2 ? int.Parse(args[2]) : 8089;
using var api = new ApiServer(dataFile, apiPort);
using var hub = new HubServer(hubPort);
api.Start();
hub.Start();
Console.WriteLine($"Panel API on port {apiPort}, portal hub on port {hubPort}; Ctrl+C stops.");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
stop.Wait();
