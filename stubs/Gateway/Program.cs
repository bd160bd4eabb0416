// Stand-in for the payment gateway that Po talks to (the real one can't be had here).
// Usage: dotnet run --project stubs/Gateway [-- http://127.0.0.1:8555/]
// It serves one merchant (GatewayServer's FLogin, IvAuth, IvItsn) until it is stopped.
var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8555/";
var server = new Gateway.GatewayServer();
server.Start(prefix);
Console.WriteLine("Payment gateway stand-in listening on " + prefix + " (merchant " + server.FLogin + ")");

var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
stop.Wait();
server.Stop();
