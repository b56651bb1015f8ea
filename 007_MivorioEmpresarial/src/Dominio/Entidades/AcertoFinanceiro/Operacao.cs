/*
 * Describes an operation: its code, company, description, current account, history and settlement
 * operation type.
 */
using Mivorio.Empresarial.Enumerador;

namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
    /// <summary>
    /// Declared with no access modifier, so it is internal and usable only inside its own assembly.
    /// </summary>
    class Operacao
    {
        #region Propriedades
        public int Codigo { get; set; } 
        public int CodigoEmpresa { get; set; } 
        public string Descricao { get; set; } 
        public int CodigoContaCorrente { get; set; }
        public int CodigoHistorico { get; set; } 
        public TipoOperacaoAcertoFinanceiro Tipo { get; set; }
        #endregion
    }
}
