// Stand-in for BASE24 on the Tandem, the host that Seltatix.Enviar talks to over TCP.
// BASE24 can't be had here: this plain server keeps what it is told, in memory.
// It reads a 4-byte big-endian length and the message that Seltatix.Reglas builds
// (read with regular expressions) and answers a MESSAGE element with RESP_CDE.
//  - PTDS1 (terminals, loaded from terminales.txt): Inq answers the name of a known terminal
//    as the second FIELD's VAL, "01" for an unknown one; Change renames a known one.
//  - PGRP (groups): Add puts the item in the group ("08" if already there),
//    Delete takes it out ("14" if it isn't there).
//  - PACR (profiles): Add and Delete of the rules they name, answered "00".
// Ports and address come from the site's Web.config (ipTandem, portTandem, portTandem2).
// Usage: Base24 <Web.config> <terminales.txt>
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

var config = XDocument.Load(args[0]);
string Setting(string key) => config.Descendants("add").First(a => (string)a.Attribute("key") == key).Attribute("value").Value;

var terminales = new Dictionary<string, string>();
foreach (var linea in File.ReadAllLines(args[1]))
    if (!linea.StartsWith("#") && linea.Contains('|'))
        terminales[linea.Split('|')[0]] = linea.Split('|')[1];
var grupos = new Dictionary<string, HashSet<string>>();
var perfiles = new Dictionary<string, Dictionary<string, string>>();
var candado = new object();

string Valor(string mensaje, string patron)
{
    var m = Regex.Match(mensaje, patron + "[^>]*?Val=\"([^\"]*)\"");
    return m.Success ? m.Groups[1].Value : null;
}

string Esc(string s) => System.Security.SecurityElement.Escape(s);

string Atender(string mensaje)
{
    string proc = Regex.Match(mensaje, "Proc_cde=\"([^\"]*)\"").Groups[1].Value;
    string app = Valor(mensaje, "<App");
    lock (candado)
    {
        if (app == "PTDS1")
        {
            string id = Valor(mensaje, "<Field(?=[^>]*Name=\"PTDS1.TERM_ID\")");
            if (id == null || !terminales.ContainsKey(id))
                return "<MESSAGE RESP_CDE=\"01\"/>";
            if (proc == "Change")
            {
                terminales[id] = Valor(mensaje, "<Field(?=[^>]*Name=\"PTDS1.TERM_NAM_LOC\")");
                return "<MESSAGE RESP_CDE=\"00\"/>";
            }
            return "<MESSAGE RESP_CDE=\"00\"><FIELD NAME=\"PTDS1.TERM_ID\" VAL=\"" + Esc(id) + "\"/>"
                + "<FIELD NAME=\"PTDS1.TERM_NAM_LOC\" VAL=\"" + Esc(terminales[id]) + "\"/></MESSAGE>";
        }
        if (app == "PGRP")
        {
            string grupo = Valor(mensaje, "<PGrp"), item = Valor(mensaje, "<Item");
            if (!grupos.ContainsKey(grupo))
                grupos[grupo] = new HashSet<string>();
            if (proc == "Add")
                return "<MESSAGE RESP_CDE=\"" + (grupos[grupo].Add(item) ? "00" : "08") + "\"/>";
            if (proc == "Delete")
                return "<MESSAGE RESP_CDE=\"" + (grupos[grupo].Remove(item) ? "00" : "14") + "\"/>";
        }
        if (app == "PACR")
        {
            string perfil = Valor(mensaje, "<Profile");
            if (!perfiles.ContainsKey(perfil))
                perfiles[perfil] = new Dictionary<string, string>();
            foreach (Match regla in Regex.Matches(mensaje, "<Rule Val=\"([^\"]*)\">(.*?)</Rule>"))
            {
                if (proc == "Add")
                    perfiles[perfil][regla.Groups[1].Value] = regla.Groups[2].Value;
                else
                    perfiles[perfil].Remove(regla.Groups[1].Value);
            }
            return "<MESSAGE RESP_CDE=\"00\"/>";
        }
    }
    return "<MESSAGE RESP_CDE=\"12\"/>";
}

async Task Escuchar(int puerto)
{
    var servidor = new TcpListener(IPAddress.Parse(Setting("ipTandem")), puerto);
    servidor.Start();
    while (true)
    {
        var cliente = await servidor.AcceptTcpClientAsync();
        _ = Task.Run(async () =>
        {
            using (cliente)
            {
                var stream = cliente.GetStream();
                var largo = new byte[4];
                await stream.ReadExactlyAsync(largo);
                var cuerpo = new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(largo))];
                await stream.ReadExactlyAsync(cuerpo);
                string respuesta = "<?xml version=\"1.0\"?>" + Atender(Encoding.ASCII.GetString(cuerpo));
                await stream.WriteAsync(Encoding.ASCII.GetBytes(respuesta));
            }
        });
    }
}

Console.WriteLine("BASE24 stand-in listening on " + Setting("portTandem") + " and " + Setting("portTandem2"));
await Task.WhenAll(Escuchar(int.Parse(Setting("portTandem"))), Escuchar(int.Parse(Setting("portTandem2"))));
