/*
 * Maps rows of TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE to a plain class for linq2db, one property per
 * column, with no behaviour of its own. Unlike the other table classes here, it does not derive
 * from TabelaBase, and no property is marked as primary key. CD_ID is only flagged as identity, so
 * the database fills it in on insert.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    /// <summary>
    /// <para>Representa a tabela TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE</para>
    /// </summary>
    [Table(Name = "TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE")]
    public class MateriaiKardexArmamentoSerie 
    {
        #region Properties

        /// <summary>
        /// <para>Indica que o campo CD_ID é Identity.</para>
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_EMPRESA", CanBeNull = false)]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL", CanBeNull = false)]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_ITEM", CanBeNull = false)]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_LANCAMENTO", CanBeNull = false)]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_MATERIAL", CanBeNull = false)]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Held as a byte, so the origin code is limited to 0 through 255.
        /// </summary>
        [Column(Name = "CD_ORIGEM", CanBeNull = false)]
        public byte CodigoOrigem { get; set; }

        [Column(Name = "CD_ALMOXARIFADO", CanBeNull = true)]
        public int? CodigoAlmoxarifado { get; set; }

        /// <summary>
        /// This time stamp may be left null, while DT_LANCAMENTO below is required.
        /// </summary>
        [Column(Name = "DT_HORA_LCTO", CanBeNull = true)]
        public DateTime? DataHoraLcto { get; set; }

        [Column(Name = "DT_LANCAMENTO", CanBeNull = false)]
        public DateTime DataLancamento { get; set; }

        /// <summary>
        /// Entry and exit amounts are separate required decimals; an unset one is written as 0.
        /// </summary>
        [Column(Name = "NR_ENTRADA", CanBeNull = false)]
        public decimal NumeroEntrada { get; set; }

        [Column(Name = "NR_SAIDA", CanBeNull = false)]
        public decimal NumeroSaida { get; set; }

        [Column(Name = "X_ESTOQUE", CanBeNull = false)]
        public bool BoolEstoque { get; set; }

        [Column(Name = "DS_OBSERVACAO", CanBeNull = true)]
        public string DescricaoObservacao { get; set; }

        /// <summary>
        /// Both strings start as string.Empty, so a new, untouched instance writes an empty string
        /// rather than null to DS_ORIGEM and NR_SERIE.
        /// </summary>
        [Column(Name = "DS_ORIGEM")]
        public string DescricaoOrigem { get; set; } = string.Empty;

        [Column(Name = "NR_SERIE")]
        public string NumeroSerie { get; set; } = string.Empty;


        #endregion
    }
}
