// Lets a test put a refusing BASE24 in place of the stand-in for one call, then starts the
// stand-in again as scripts/sitio.sh does (SITIO_RUN names the run folder it used).
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

public static class Base24
{
    /// <summary>
    /// Four levels up from the folder the test binaries run in is taken as the repository root.
    /// </summary>
    static readonly string Raiz = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    static readonly string Run = Environment.GetEnvironmentVariable("SITIO_RUN") ?? Path.Combine(Raiz, "run");
    static readonly string WebConfig = Path.Combine(Raiz, "src/Terminales/Web.config");

    public static int Puerto(string clave)
    {
        // Expects the key attribute right before a numeric value; a missing key leaves an empty
        // group, and int.Parse then throws.
        return int.Parse(Regex.Match(File.ReadAllText(WebConfig), "key=\"" + clave + "\" value=\"(\\d+)\"").Groups[1].Value);
    }

    // Detiene el stand-in, responde 'respuesta' (en dos partes, como puede llegar por TCP) a la siguiente llamada en el puerto 'clave'
    // mientras corre 'accion', y lo vuelve a arrancar.
    public static void ConRechazo(string clave, string respuesta, Action accion)
    {
        var pid = Path.Combine(Run, "base24.pid");
        Process.GetProcessById(int.Parse(File.ReadAllText(pid).Trim())).Kill();
        // The pause lets the killed process release the port before this listener binds it.
        Thread.Sleep(500);
        var servidor = new TcpListener(IPAddress.Loopback, Puerto(clave));
        servidor.Start();
        var atender = Task.Run(() =>
        {
            using var cliente = servidor.AcceptTcpClient();
            var stream = cliente.GetStream();
            var buffer = new byte[10025];
            // Only the 4-byte length prefix is awaited; the reply is sent whatever the rest of the
            // request holds.
            stream.ReadAtLeast(buffer, 4);
            var bytes = Encoding.ASCII.GetBytes(respuesta);
            stream.Write(bytes, 0, bytes.Length / 2);
            Thread.Sleep(300);
            stream.Write(bytes, bytes.Length / 2, bytes.Length - bytes.Length / 2);
        });
        try
        {
            accion();
            atender.Wait(5000);
        }
        finally
        {
            servidor.Stop();
            Process.Start("setsid", new[] { "sh", "-c", "dotnet \"$0\" \"$1\" \"$2\" >>\"$3\" 2>&1 & echo $! >\"$4\"",
                Path.Combine(Run, "base24/Base24.dll"), WebConfig, Path.Combine(Raiz, "stubs/Base24/terminales.txt"), Path.Combine(Run, "logs/base24.log"), pid }).WaitForExit();
            // Waits up to 50 × 200 ms = 10 s for portTandem to accept connections again.
            for (int i = 0; i < 50 && !Escucha(); i++)
                Thread.Sleep(200);
        }
    }

    static bool Escucha()
    {
        try { using var c = new TcpClient("127.0.0.1", Puerto("portTandem")); return true; }
        catch (SocketException) { return false; }
    }
}
