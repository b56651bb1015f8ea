/*
 * Maps TBL_MATERIAIS_ESTOQUE_FILA rows onto MaterialEstoqueFila and adds two navigation properties
 * that join each row to a MaterialKardexEstoque and a MaterialKardexCusto by a six-part composite
 * key. System.ComponentModel.DataAnnotations also declares an AssociationAttribute, so the alias
 * below is needed for the Association attributes to resolve to LinqToDB's type and compile.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using System;
using System.ComponentModel.DataAnnotations;
using AssociationAttribute = LinqToDB.Mapping.AssociationAttribute;

namespace Mivorio.Empresarial.BD.Tabelas.ServerApp
{
    [Table(Name = "TBL_MATERIAIS_ESTOQUE_FILA")]
    public class MaterialEstoqueFila
    {
        [Column(Name = "X_ALMOXARIFADO")]
        public bool BoolAlmoxarifado { get; set; }

        [Column(Name = "X_IMPORTACAO_DADOS")]
        public bool BoolImportacaoDados { get; set; }

        [Column(Name = "X_LOTE")]
        public bool BoolLote { get; set; }

        [Column(Name = "X_OK")]
        public bool BoolOk { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Identity key of type long, so the database generates CD_ID and LinqToDB omits it from
        /// inserts.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
        public long CodigoId { get; set; }

        [Column(Name = "CD_ID_ITEM_LANCAMENTO")]
        public int CodigoIdItemLancamento { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int CodigoOrigem { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_HORA_LCTO")]
        public DateTime? DataHoraLancamento { get; set; }

        [Column(Name = "DT_MOVKARDEX")]
        public DateTime DataMovkardex { get; set; }

        /// <summary>
        /// Nullable, like DataHoraLancamento, so a row can be stored with no processing date;
        /// DataCadastro and DataMovkardex cannot.
        /// </summary>
        [Column(Name = "DT_PROCESSAMENTO")]
        public DateTime? DataProcessamento { get; set; }

        [Column(Name = "NR_TIPO_CALCULO")]
        public int NumeroTipoCalculo { get; set; }

        /// <summary>
        /// ThisKey and OtherKey pair members by position. CodigoIdItemLancamento matches CodigoItem
        /// on the other side, and the other five match by name. The property has no Column
        /// attribute, so it is not stored; LinqToDB fills it when a query asks for the association,
        /// for example with LoadWith.
        /// </summary>
        [Association(ThisKey = ("CodigoOrigem,CodigoLancamento,CodigoIdItemLancamento,CodigoMaterial,CodigoEmpresa,CodigoFilial"), OtherKey = ("CodigoOrigem,CodigoLancamento,CodigoItem,CodigoMaterial,CodigoEmpresa,CodigoFilial"))]
        public MaterialKardexEstoque MaterialKardexEstoque { get; set; }

        /// <summary>
        /// Uses the same key pairing as MaterialKardexEstoque, so both navigations resolve from the
        /// same six values of this row.
        /// </summary>
        [Association(ThisKey = ("CodigoOrigem,CodigoLancamento,CodigoIdItemLancamento,CodigoMaterial,CodigoEmpresa,CodigoFilial"), OtherKey = ("CodigoOrigem,CodigoLancamento,CodigoItem,CodigoMaterial,CodigoEmpresa,CodigoFilial"))]
        public MaterialKardexCusto MaterialKardexCusto { get; set; }
    }
}
