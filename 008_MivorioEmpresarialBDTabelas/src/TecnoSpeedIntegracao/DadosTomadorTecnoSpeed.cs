/*
 * Groups a Tomador Entidade with its CodigoRais and state, country and city fields; it has no
 * mapping attributes, so it is an in-memory holder and not a table row.
 */
using Mivorio.Empresarial.Entities;

namespace Mivorio.Empresarial.BD.Tabelas.TecnoSpeedIntegracao
{
    public class DadosTomadorTecnoSpeed
    {
        #region Atributos

        public Entidade Tomador { get; set; }

        public int CodigoRais { get; set; }

        public string Estado { get; set; }

        public string CodigoPais { get; set; }

        public string DescricaoCidade { get; set; }

        public string DescricaoPais { get; set; }

        #endregion Atributos
    }
}
