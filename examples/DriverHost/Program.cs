// Does the host's part for a driver plug-in, as the program does: creates the driver chosen by
// name with new, subscribes to its events through IDriverInterface, connects, runs one command
// and prints the result, the traffic and the status.
//   DriverHost <driver> <port>[:<baud>] read <command> [id]
//   DriverHost <driver> <port>[:<baud>] write <command> <value> [id]
//   DriverHost <driver> <port>[:<baud>] execute <command> [id]
// A CAN driver takes its adapter in place of the port: IXXAT, VECTOR or DEMO (demo mode),
// optionally with :<adapter name> (the first adapter listed otherwise) and :<bit rate>.
using System;
using System.Linq;
using PluginInterface;

if (args.Length < 4)
{
    Console.Error.WriteLine("usage: DriverHost <modbus|mantrabus|canopen|pelririo> <port>[:<baud>] | <IXXAT|VECTOR|DEMO>[:<adapter name>][:<bitrate>] <read|write|execute> <command> [value] [id]");
    return 2;
}

IDriverInterface driver = args[0].ToLowerInvariant() switch
{
    "modbus" => new Obtador.Drivers.ModBus.Main(),
    "mantrabus" => new Obtador.Drivers.Mantrabus.Main(),
    "pelririo" => new PelriRio.Main(),
    "canopen" => new CANOpenLibrary.Main(),
    _ => null,
};
if (driver == null)
{
    Console.Error.WriteLine("unknown driver " + args[0]);
    return 2;
}

driver.OnMessageReceived += (sender, e) => Console.WriteLine("message 0x" + e.ID.ToString("X") + ": " + BitConverter.ToString(e.Data ?? new byte[0]));
driver.OnTrafficReceived += (sender, e) => Console.WriteLine("traffic: " + e.Text + " " + BitConverter.ToString(e.Data ?? new byte[0]));

string[] connection = args[1].Split(':');
if (int.TryParse(connection[0], out int port))
    driver.ConnectSerialPort(port, connection.Length > 1 ? int.Parse(connection[1]) : 9600);
else
{
    // A CAN host lists the adapters before it connects, as the program does.
    string[] devices = driver.GetCANDevices();
    Console.WriteLine("adapters: " + string.Join(", ", devices));
    driver.Mode = connection[0] == "DEMO";
    bool hasBitrate = int.TryParse(connection[connection.Length - 1], out int bitrate);
    string name = connection.Length > (hasBitrate ? 2 : 1) ? connection[1] : devices.FirstOrDefault();
    driver.ConnectCanDriver(connection[0], name, hasBitrate && connection.Length > 1 ? bitrate : 500000, false);
}
Console.WriteLine(driver.Name() + " " + driver.Version() + ": " + driver.Status());
if (!driver.IsConnected())
    return 1;

uint id = uint.Parse(args.Length > (args[2] == "write" ? 5 : 4) ? args.Last() : "1");
switch (args[2])
{
    case "read":
        Console.WriteLine(args[3] + " = " + driver.ReadCommand(args[3], id));
        break;
    case "write":
        driver.WriteCommand(args[3], args[4], id);
        Console.WriteLine(args[3] + " written: " + args[4]);
        break;
    case "execute":
        driver.ExecuteCommand(args[3], id);
        Console.WriteLine(args[3] + " executed");
        break;
    default:
        Console.Error.WriteLine("unknown action " + args[2]);
        break;
}

driver.Disconnect();
Console.WriteLine(driver.Status());
return 0;
