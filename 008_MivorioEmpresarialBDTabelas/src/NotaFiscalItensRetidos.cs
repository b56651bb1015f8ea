using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// "Classe" referente à table TBL_NOTAS_FATURAMENTO_SERVICOS. A mesma representa uma tabela do banco, e cada
    /// propriedade representa uma coluna.
    /// </summary>
    [Table(Name = "TBL_NOTAS_FATURAMENTO_SERVICOS")]
    public class NotaFiscalItensRetidos : TabelaBase
    {
        #region Propriedades

        /// <summary>
        /// Código do item.
        /// Pertence a PK.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        /// "Identificador universal" do Item.
        public int CodigoItem { get; set; }

        /// <summary>
        /// Codigo do lancamento/movimento.
        /// Pertence a PK.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        /// "Identificador" do movimento.
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Especifica a quantidade de produtos envolvidos na transação.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Código do usuario que cadastrou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        /// <summary>
        /// Código do usuario que atualizou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        /// <summary>
        /// Valor que será base do imposto
        /// </summary>
        [Column(Name = "VL_BASE_ISS")]
        public decimal? ValorBaseCalculoIss { get; set; }

        /// <summary>
        /// Percentual de aliquota de ISS.
        /// </summary>
        [Column(Name = "AL_ISS")]
        public decimal? AliquotaIss { get; set; }

        /// <summary>
        /// Valor Total do ISS.
        /// </summary>
        [Column(Name = "VL_ISS")]
        public decimal? ValorIss { get; set; }
        #endregion
    }
}
