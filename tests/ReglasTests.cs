/*
 * Calls the Seltatix.Reglas message builders directly, without the site, and checks the strings
 * they return.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

public class ReglasTests
{
    [Fact]
    public void LaReglaLlevaSoloLasCondicionesCapturadasYNombraSusGrupos()
    {
        // Only some arguments are filled. The expected tail has one Query element for each filled
        // argument and none for the empty ones, rule 3 is padded to 0003, and group names get a
        // prefix for their kind, so GG becomes GIR_GG and EE becomes EST_EE.
        string r = new Seltatix.Reglas().ReglaTarjetaIndividual("3", "4111222233334444", "", "500", "Mayor", "", "", "", "1000", "", "", "", "",
            "5411", "", "GG", "", "AB", "MM", "2200", "2359", "", "1", "admin", "", "", "Mexico", "", "", "EE");
        Assert.Single(Regex.Matches(r, "<Rule"));
        Assert.EndsWith("<Profile Val=\"4111222233334444\"><Rule Val=\"0003\"><Query><AMT_LMT Val=\"500\"/><ACUM_AMT_M Val=\"1000\"/>"
            + "<MCC Val=\"5411\"/><MCC_GRP Val=\"GIR_GG\"/><ENTRY_MDE Val=\"AB\"/><ENTRY_MDE_GRP Val=\"MOD_MM\"/>"
            + "<HOUR_FROM Val=\"2200\"/><HOUR_TO Val=\"2359\"/><BLK_LST Val=\"1\"/><CNTRY_CDE Val=\"Mexico\"/><STATE_GRP Val=\"EST_EE\"/>"
            + "</Query></Rule></Profile></Message></Heading>", r);

        string monto = new Seltatix.Reglas().ReglaPrefijo("1", "4111", "700", "", "Menor", "", "", "", "", "", "", "", "",
            "", "", "", "AA", "", "", "", "", "", "", "admin", "201", "SS", "", "PP", "", "");
        // For a prefix, the profile is PRE_ plus the prefix, and the amount becomes TRAN_AMT with
        // its operator in Oper.
        Assert.Contains("<Profile Val=\"PRE_4111\"><Rule Val=\"0001\"><Query><TRAN_AMT Val=\"700\" Oper=\"Menor\"/><RETL_GRP Val=\"AFI_AA\"/>"
            + "<SVC_CDE Val=\"201\"/><SVC_CDE_GRP Val=\"SC_SS\"/><CNTRY_GRP Val=\"PAI_PP\"/></Query></Rule>", monto);
    }

    [Fact]
    public void CadaMensajeEsXmlBienFormado()
    {
        var r = new Seltatix.Reglas();
        // The output of each builder must parse as XML, and the first child of Message must be
        // User.
        foreach (string m in new[] { r.ReglaConsultaPTD("10000001", "PROSA", "admin"), r.ReglaModificarPTD("10000001", "OXXO", "PROSA", "admin"),
            r.ReglaAltaCelular("5512345678", "L1", "admin"), r.ReglaBajaCelular("5512345678", "L1", "admin"),
            r.ReglaBloqueoCelular("5512345678", "admin"), r.ReglaDesBloqueoCelular("5512345678", "admin"),
            r.ReglaAltaGiro("G1", "5411", "admin"), r.ReglaEliminarPrefijo("1", "4111", "admin") })
            Assert.Equal("User", XDocument.Parse(m).Root.Element("Message").Elements().First().Name.LocalName);
    }
}
