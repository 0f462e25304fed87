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
            string str = "";
            string s = ConfigurationSettings.AppSettings["portTandem"].ToString();
            int port = Convert.ToInt32(s);
            string ipTandem = "";
            ipTandem = ConfigurationSettings.AppSettings["ipTandem"].ToString();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ipTandem, port);
                NetworkStream stream = client.GetStream();
                int num3 = mensaje.Length;
                int num4 = IPAddress.HostToNetworkOrder(num3);
                byte[] buffer = BitConverter.GetBytes(num4);
                stream.Write(buffer, 0, buffer.Length);
                byte[] bytes = Encoding.ASCII.GetBytes(mensaje);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                byte[] destinationArray = new byte[10025];
                int num5 = 0;
                int num6;
                while ((num5 < destinationArray.Length) && ((num6 = stream.Read(destinationArray, num5, destinationArray.Length - num5)) > 0))
                {
                    num5 += num6;
                }
                str = Encoding.ASCII.GetString(destinationArray);
                str = str.Replace("\0", "");
                stream.Close();
                client.Close();
            }
            catch (SocketException exception)
            {
                client.Close();
                throw exception;
            }
            return str;
        }

        public string EnviarModificacionBase24(string mensaje, string nodo)
        {
            string str = "100";
            string s = ConfigurationSettings.AppSettings["portTandem"].ToString();
            int port = Convert.ToInt32(s);
            string ipTandem = "";
            ipTandem = ConfigurationSettings.AppSettings["ipTandem"].ToString();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ipTandem, port);
                int num3 = mensaje.Length;
                NetworkStream stream = client.GetStream();
                int num4 = IPAddress.HostToNetworkOrder(num3);
                byte[] buffer = BitConverter.GetBytes(num4);
                stream.Write(buffer, 0, buffer.Length);
                byte[] bytes = Encoding.ASCII.GetBytes(mensaje);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                byte[] destinationArray = new byte[10025];
                int num5 = 0;
                int num6;
                while ((num5 < destinationArray.Length) && ((num6 = stream.Read(destinationArray, num5, destinationArray.Length - num5)) > 0))
                {
                    num5 += num6;
                }
                str = Encoding.ASCII.GetString(destinationArray);
                stream.Close();
                client.Close();
            }
            catch (SocketException exception)
            {
                client.Close();
                throw exception;
            }
            return str;
        }

        public string LeerRespuestaPTD(string xmlMensaje)
        {
            string str = "";
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                int index = xmlMensaje.IndexOf("<");
                xmlMensaje = xmlMensaje.Substring(index);
                xmlMensaje = xmlMensaje.Replace("\r\n\0", "");
                document.InnerXml = xmlMensaje;
                XmlNodeList elementsByTagName = document.GetElementsByTagName("FIELD");
                str = elementsByTagName.Item(1).Attributes["VAL"].Value;
            }
            catch (Exception)
            {
                str = "";
            }
            return str;
        }

        public string LeerRespuestaTandem(string xmlMensaje)
        {
            string str = "100";
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                int index = xmlMensaje.IndexOf("<");
                xmlMensaje = xmlMensaje.Substring(index);
                xmlMensaje = xmlMensaje.Replace("\r\n\0", "");
                document.InnerXml = xmlMensaje;
                XmlNodeList elementsByTagName = document.GetElementsByTagName("MESSAGE");
                str = elementsByTagName.Item(0).Attributes.GetNamedItem("RESP_CDE").Value;
            }
            catch (Exception)
            {
                str = "100";
            }
            return str;
        }

        public string EnviarReglaBase24(string mensaje)
        {
            string str = "";
            string s = ConfigurationSettings.AppSettings["portTandem2"].ToString();
            int port = Convert.ToInt32(s);
            string ipTandem = "";
            ipTandem = ConfigurationSettings.AppSettings["ipTandem"].ToString();
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ipTandem, port);
                NetworkStream stream = client.GetStream();
                int num3 = mensaje.Length;
                int num4 = IPAddress.HostToNetworkOrder(num3);
                byte[] buffer = BitConverter.GetBytes(num4);
                stream.Write(buffer, 0, buffer.Length);
                byte[] bytes = Encoding.ASCII.GetBytes(mensaje);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                byte[] destinationArray = new byte[10025];
                int num5 = 0;
                int num6;
                while ((num5 < destinationArray.Length) && ((num6 = stream.Read(destinationArray, num5, destinationArray.Length - num5)) > 0))
                {
                    num5 += num6;
                }
                str = Encoding.ASCII.GetString(destinationArray);
                str = str.Replace("\0", "");
                stream.Close();
                client.Close();
            }
            catch (SocketException exception)
            {
                client.Close();
                throw exception;
            }
            return str;
        }
    }
}
