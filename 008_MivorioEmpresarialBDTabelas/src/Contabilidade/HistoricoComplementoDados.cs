/*
 * Holds an accounting history description together with five flag-and-text pairs and a separator
 * flag. It carries no table or column attributes. Its flags line up with the X_ columns of
 * HistoricoContabil.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    /// <summary>
    /// Classe de histórico contábil.
    /// </summary>
    public class HistoricoComplementoDados
    {
        public string DescricaoHistorico { get; set; }
        public bool UtilizaComplemento { get; set; }
        public string DescricaoComplemento { get; set; }
        public bool UtilizaDocumento { get; set; }
        public string DescricaoDocumento { get; set; }
        public bool UtilizaEntidade { get; set; }
        public string DescricaoEntidade { get; set; }
        public bool UtilizaParcela { get; set; }
        public string DescricaoParcela { get; set; }
        public bool UtilizaReferente { get; set; }
        public string DescricaoReferente { get; set; }
        public bool UtilizaSeparador { get; set; }
        /// <summary>
        /// Get-only with an initializer, so every instance returns "|" and no caller can change it.
        /// </summary>
        public string DescricaoSeparador { get; } = "|";
    }
}
