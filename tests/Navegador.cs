// Drives the started site as a browser does: GET a page, post its form back with its hidden
// fields (__VIEWSTATE, __EVENTVALIDATION), a cookie jar for the session, and __EVENTTARGET /
// __EVENTARGUMENT for a grid's select, a calendar's day or a control's AutoPostBack.
using System.Net;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Navegador
{
    public const string Sitio = "http://127.0.0.1:8080/";
    /// <summary>
    /// Each instance has its own cookie container, so each is a separate session. The default
    /// handler follows redirects, so Url is the final page.
    /// </summary>
    readonly HttpClient cliente = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Html { get; private set; } = "";
    public string Url { get; private set; } = "";

    public Navegador Get(string pagina)
    {
        Leer(cliente.GetAsync(Sitio + pagina).Result);
        return this;
    }

    public Navegador Post(Dictionary<string, string> campos, string target = "", string argumento = "", string archivo = null, string contenido = null)
    {
        var datos = new Dictionary<string, string>();
        // Matches hidden inputs only in the attribute order type, name, id, value. Values are
        // HTML-decoded because the page encodes them.
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            datos[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        datos["__EVENTTARGET"] = target;
        datos["__EVENTARGUMENT"] = argumento;
        // Caller fields go last, so they override hidden fields, the event target and its
        // argument.
        foreach (var c in campos)
            datos[c.Key] = c.Value;
        HttpContent cuerpo;
        if (archivo == null)
            cuerpo = new FormUrlEncodedContent(datos);
        else
        {
            // With a file, the whole form goes as multipart and the file as fuLista in text/plain.
            var multi = new MultipartFormDataContent();
            foreach (var d in datos)
                multi.Add(new StringContent(d.Value), d.Key);
            var adjunto = new StringContent(contenido);
            adjunto.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
            multi.Add(adjunto, "fuLista", archivo);
            cuerpo = multi;
        }
        // The form posts back to the page last read.
        Leer(cliente.PostAsync(Url, cuerpo).Result);
        return this;
    }

    // Envía, con la sesión de este navegador, el formulario que otro tiene abierto (repetir un formulario).
    public Navegador PostDe(Navegador otro, Dictionary<string, string> campos)
    {
        Html = otro.Html;
        Url = otro.Url;
        return Post(campos);
    }

    // Selecciona un día de un Calendar (el argumento es el número de días desde 2000-01-01).
    public Navegador Dia(string calendario, DateTime dia, Dictionary<string, string> campos)
    {
        // For example, 2024-01-01 gives "8766" (24 years of 365 days plus 6 leap days).
        return Post(campos, calendario, ((int)(dia.Date - new DateTime(2000, 1, 1)).TotalDays).ToString());
    }

    public Navegador Login(int app, string usuario = "admin", string clave = "admin123")
    {
        Get("Default.aspx");
        return Post(new() { ["txtUsuario"] = usuario, ["txtClave"] = clave, ["ddlAplicacion"] = app.ToString(), ["Button1"] = "Entrar" });
    }

    void Leer(HttpResponseMessage r)
    {
        Html = r.Content.ReadAsStringAsync().Result;
        Url = r.RequestMessage.RequestUri.ToString();
        // A redirect that ends on a page with status 200 passes.
        Assert.True(r.StatusCode == HttpStatusCode.OK, Url + " " + r.StatusCode + "\n" + Html);
    }

    // El texto visible de un control (Label, opción elegida...) por su id; null si no se muestra.
    public string Texto(string id)
    {
        // Only the text up to the next tag is taken. An empty control gives "", and an absent one
        // gives null.
        var m = Regex.Match(Html, "id=\"" + id + "\"[^>]*>([^<]*)<");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    // Las filas de una tabla (GridView u Obout Grid) por su id, cada una con el texto de sus celdas.
    public List<string[]> Filas(string id)
    {
        var tabla = Regex.Match(Html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        // The first <tr> is the header and is skipped. Rows whose <tr> has attributes are not
        // matched, and tags inside a cell are stripped.
        return Regex.Matches(tabla, "<tr>(.*?)</tr>", RegexOptions.Singleline).Skip(1)
            .Select(f => Regex.Matches(f.Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline)
                .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).Trim()).ToArray())
            .ToList();
    }

    public List<string> Opciones(string id)
    {
        var lista = Regex.Match(Html, "<select[^>]*id=\"" + id + "\".*?</select>", RegexOptions.Singleline).Value;
        return Regex.Matches(lista, "value=\"([^\"]*)\"").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
    }

    // El valor de la opción de una lista que muestra 'texto'.
    public string Valor(string id, string texto)
    {
        var lista = Regex.Match(Html, "<select[^>]*id=\"" + id + "\".*?</select>", RegexOptions.Singleline).Value;
        // Expects the value attribute right before the option text; no match gives "".
        return WebUtility.HtmlDecode(Regex.Match(lista, "value=\"([^\"]*)\">" + Regex.Escape(texto) + "<").Groups[1].Value);
    }

    public string Elegido(string id)
    {
        var lista = Regex.Match(Html, "<select[^>]*id=\"" + id + "\".*?</select>", RegexOptions.Singleline).Value;
        // Expects selected before value, in the order ASP.NET writes them; nothing selected gives
        // "".
        return WebUtility.HtmlDecode(Regex.Match(lista, "selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value);
    }

    public static string Unico(string prefijo)
    {
        // Six hex digits of a new GUID, e.g. "LN3f9a0c", keep names apart from data left by
        // earlier runs.
        return prefijo + Guid.NewGuid().ToString("N").Substring(0, 6);
    }
}
