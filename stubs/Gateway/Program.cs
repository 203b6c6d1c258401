// Stand-in for the rider gateway API and the identity server: starts the in-memory stand-in.
Gateway.GatewayServer.Build(args).Run();
