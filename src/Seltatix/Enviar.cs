/*
 * Exchanges text messages with a remote host over TCP and pulls single values out of its XML
 * replies. Each send method reads the host from "ipTandem" and a port from settings, opens a new
 * connection, and writes a 4-byte big-endian length followed by the ASCII message. It then reads
 * until the peer closes or a 10025-byte buffer fills. The two Leer methods cut the reply to start
 * at its first '<', parse it and return one attribute, or a fixed fallback when anything fails; no
 * state is kept between calls.
 */
namespace Seltatix
{
    using System;
    using System.Configuration;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Xml;

    public class Enviar
    {
        public string EnviarConsultaBase24(string mensaje, string nodo)
        {
            string respuesta = "";
            // A missing settings key yields null here, so ToString throws NullReferenceException,
            // and Convert.ToInt32 rejects non-numeric text, both before any connection is made.
            int port = Convert.ToInt32(ConfigurationSettings.AppSettings["portTandem"].ToString());
            string ipTandem = ConfigurationSettings.AppSettings["ipTandem"].ToString();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ipTandem, port);
                NetworkStream stream = client.GetStream();
                // The prefix counts characters, which equals the byte count written below because
                // Encoding.ASCII writes one byte per char; HostToNetworkOrder makes it big-endian,
                // so a 300-char message is preceded by 00 00 01 2C.
                byte[] largo = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(mensaje.Length));
                stream.Write(largo, 0, largo.Length);
                byte[] bytes = Encoding.ASCII.GetBytes(mensaje);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                byte[] recibido = new byte[10025];
                int leidos = 0;
                int cuantos;
                // Stops when Read returns 0, meaning the peer closed its side, or when the buffer
                // is full; a longer reply is cut at 10025 bytes and the rest is left unread.
                while ((leidos < recibido.Length) && ((cuantos = stream.Read(recibido, leidos, recibido.Length - leidos)) > 0))
                {
                    leidos += cuantos;
                }
                // Decodes the whole buffer, not just the leidos bytes; the unfilled tail stays
                // zero, so a 120-byte reply becomes 10025 chars, and the next line strips the 9905
                // nulls.
                respuesta = Encoding.ASCII.GetString(recibido);
                respuesta = respuesta.Replace("\0", "");
                stream.Close();
                client.Close();
            }
            catch (SocketException exception)
            {
                client.Close();
                throw exception;
            }
            return respuesta;
        }

        /// <summary>
        /// Same exchange and port as EnviarConsultaBase24, but the returned text keeps the buffer's
        /// trailing null characters.
        /// </summary>
        public string EnviarModificacionBase24(string mensaje, string nodo)
        {
            string respuesta = "100";
            int port = Convert.ToInt32(ConfigurationSettings.AppSettings["portTandem"].ToString());
            string ipTandem = ConfigurationSettings.AppSettings["ipTandem"].ToString();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ipTandem, port);
                NetworkStream stream = client.GetStream();
                byte[] largo = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(mensaje.Length));
                stream.Write(largo, 0, largo.Length);
                byte[] bytes = Encoding.ASCII.GetBytes(mensaje);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                byte[] recibido = new byte[10025];
                int leidos = 0;
                int cuantos;
                while ((leidos < recibido.Length) && ((cuantos = stream.Read(recibido, leidos, recibido.Length - leidos)) > 0))
                {
                    leidos += cuantos;
                }
                respuesta = Encoding.ASCII.GetString(recibido);
                stream.Close();
                client.Close();
            }
            catch (SocketException exception)
            {
                client.Close();
                throw exception;
            }
            return respuesta;
        }

        /// <summary>
        /// Returns the VAL attribute of the second FIELD element (index 1), or an empty string on
        /// any failure: a reply with no '&lt;' makes Substring throw on index -1, malformed XML
        /// fails to parse, and fewer than two FIELD elements or no VAL give a null reference.
        /// </summary>
        public string LeerRespuestaPTD(string xmlMensaje)
        {
            string respuesta = "";
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, the parser fetches no external DTDs or entities.
                document.XmlResolver = null;
                int index = xmlMensaje.IndexOf("<");
                xmlMensaje = xmlMensaje.Substring(index);
                // Removes only the exact sequence CR LF NUL; other null characters stay in the
                // text.
                xmlMensaje = xmlMensaje.Replace("\r\n\0", "");
                document.InnerXml = xmlMensaje;
                XmlNodeList campos = document.GetElementsByTagName("FIELD");
                respuesta = campos.Item(1).Attributes["VAL"].Value;
            }
            catch (Exception)
            {
                respuesta = "";
            }
            return respuesta;
        }

        /// <summary>
        /// Returns RESP_CDE of the first MESSAGE element, or "100" when the reply can't be cut or
        /// parsed or lacks that element or attribute; callers treat "00" as success.
        /// </summary>
        public string LeerRespuestaTandem(string xmlMensaje)
        {
            string respuesta = "100";
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                int index = xmlMensaje.IndexOf("<");
                xmlMensaje = xmlMensaje.Substring(index);
                xmlMensaje = xmlMensaje.Replace("\r\n\0", "");
                document.InnerXml = xmlMensaje;
                XmlNodeList mensajes = document.GetElementsByTagName("MESSAGE");
                respuesta = mensajes.Item(0).Attributes.GetNamedItem("RESP_CDE").Value;
            }
            catch (Exception)
            {
                respuesta = "100";
            }
            return respuesta;
        }

        /// <summary>
        /// Same exchange as EnviarConsultaBase24, nulls stripped, but on the "portTandem2" port of
        /// the same host.
        /// </summary>
        public string EnviarReglaBase24(string mensaje)
        {
            string respuesta = "";
            int port = Convert.ToInt32(ConfigurationSettings.AppSettings["portTandem2"].ToString());
            string ipTandem = ConfigurationSettings.AppSettings["ipTandem"].ToString();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ipTandem, port);
                NetworkStream stream = client.GetStream();
                byte[] largo = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(mensaje.Length));
                stream.Write(largo, 0, largo.Length);
                byte[] bytes = Encoding.ASCII.GetBytes(mensaje);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                byte[] recibido = new byte[10025];
                int leidos = 0;
                int cuantos;
                while ((leidos < recibido.Length) && ((cuantos = stream.Read(recibido, leidos, recibido.Length - leidos)) > 0))
                {
                    leidos += cuantos;
                }
                respuesta = Encoding.ASCII.GetString(recibido);
                respuesta = respuesta.Replace("\0", "");
                stream.Close();
                client.Close();
            }
            catch (SocketException exception)
            {
                client.Close();
                throw exception;
            }
            return respuesta;
        }
    }
}
