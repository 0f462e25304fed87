namespace Catalogos
{
    // Reglas por prefijo: las mismas operaciones que CatFiltros, sobre sus propias tablas.
    public class CatBin : CatFiltros
    {
        public CatBin()
        {
            tabla = "tbl_bin_reglas";
            tablaLog = "tbl_bin_log";
            campo = "des_prefijo";
            columna = "Prefijo";
        }
    }
}
