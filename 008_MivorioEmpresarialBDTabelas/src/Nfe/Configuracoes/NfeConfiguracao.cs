/*
 * Maps TBL_NFE_CONFIGURACOES, one row of per-filial flags keyed by CD_CONFIGURACAO.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Nfe.Configuracoes
{
    [Table(Name = "TBL_NFE_CONFIGURACOES")]
    public class NfeConfiguracao
    {
        #region Atributos

        /// <summary>
        /// Primary key without IsIdentity, so the caller must assign the value before inserting.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int CodigoConfiguracao { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "X_HABILITAR_NOTA_TECNICA")]
        public bool HabilitarNotaTecnica { get; set; }

        [Column(Name = "X_RECEPCAO_NFE_EVENTOS")]
        public bool RecepcaoNfeEventos { get; set; }

        #endregion Atributos
    }
}
