/*
 * Maps one row of TBL_LOTES through LinqToDB, with CD_LOTE as its single key. The row holds codes
 * for company, branch, material, supplier, manufacturer and user, followed by descriptive texts
 * and eight dates. Seed analysis quantities and percentages come next, and a due-date validation
 * flag closes it. The class does not inherit TabelaBase and holds only mapped properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    /// <summary>
    /// Lote
    /// </summary>
    [Table(Name = "TBL_LOTES")]
    public class Lote
    {
        /// <summary>
        /// No IsIdentity is set, so LinqToDB includes the value held in this property when it
        /// inserts the row.
        /// </summary>
        [Column(Name = "CD_LOTE", IsPrimaryKey = true)]
        public int CodigoLote { get; set; }
        [Column(Name = "CD_CLASSE")]
        public int CodigoClasse { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FABRICANTE")]
        public int CodigoFabricante { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoFornecedor { get; set; }
        [Column(Name = "CD_MARCA")]
        public int CodigoMarca { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        /// <summary>
        /// CD_SAFRA is the only nullable code; every other int code reads as 0 when unset.
        /// </summary>
        [Column(Name = "CD_SAFRA")]
        public int? CodigoSafra { get; set; }
        [Column(Name = "CD_SUBGRUPO")]
        public int CodigoSubgrupo { get; set; }
        [Column(Name = "CD_UNIDADE")]
        public int CodigoUnidade { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        [Column(Name = "CD_VARIEDADE")]
        public int CodigoVariedade { get; set; }
        [Column(Name = "DS_CERTIFICADO")]
        public string Certificado { get; set; }
        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }
        [Column(Name = "DS_LOTE")]
        public string Descricao { get; set; }
        [Column(Name = "DS_NOME_TECNICO_EMBARQUE")]
        public string NomeTecnicoEmbarque { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "DS_PENEIRA")]
        public string Peneira { get; set; }
        /// <summary>
        /// All eight DateTime columns are non-nullable, so any date left unset on a new instance
        /// reads as DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "DT_BOLETIM")]
        public DateTime DataBoletim { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ENTRADA")]
        public DateTime DataEntrada { get; set; }
        [Column(Name = "DT_FABRICACAO")]
        public DateTime DataFabricacao { get; set; }
        [Column(Name = "DT_VALIDADE_GERMINACAO")]
        public DateTime DataValidadeGerminacao { get; set; }
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }
        [Column(Name = "DT_VENCIMENTO_SUSPENSAO_TRIBUTOS")]
        public DateTime DataVencimentoSuspensaoTributos { get; set; }
        [Column(Name = "NR_EMBALAGEM")]
        public int Embalagem { get; set; }
        [Column(Name = "NR_EXAME_NOCIVA")]
        public decimal ExameNociva { get; set; }
        /// <summary>
        /// The property keeps the column's lower-case name; NR_LOTE is an int, while
        /// NR_LOTE_ORIGINAL just below is a string.
        /// </summary>
        [Column(Name = "NR_LOTE")]
        public int nr_lote { get; set; }
        [Column(Name = "NR_LOTE_ANUAL")]
        public int LoteAnual { get; set; }
        [Column(Name = "NR_LOTE_ORIGINAL")]
        public string LoteOriginal { get; set; }
        /// <summary>
        /// NR_NUMERO_BOLETIM, and NR_REGISTRO further down, are strings despite their NR prefix.
        /// </summary>
        [Column(Name = "NR_NUMERO_BOLETIM")]
        public string NumeroBoletim { get; set; }
        [Column(Name = "NR_ORIGEM")]
        public int Origem { get; set; }
        [Column(Name = "NR_OUTRAS_CULTIVARES")]
        public decimal OutrasCultivares { get; set; }
        [Column(Name = "NR_OUTRAS_ESPECIE")]
        public decimal OutrasEspecie { get; set; }
        [Column(Name = "NR_PESO_EMBALAGEM")]
        public decimal PesoEmbalagem { get; set; }
        [Column(Name = "NR_PLANTULAS")]
        public decimal Plantulas { get; set; }
        [Column(Name = "NR_PMS")]
        public decimal Pms { get; set; }
        [Column(Name = "NR_PRAZO_VALIDADE")]
        public int PrazoValidade { get; set; }
        [Column(Name = "NR_PRODUCAO")]
        public int NumeroProducao { get; set; }
        /// <summary>
        /// NR_QUANTIDADE and NR_QUANTIDADE_PRODUTO are separate decimals, and nothing in this class
        /// links one to the other.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }
        [Column(Name = "NR_QUANTIDADE_PRODUTO")]
        public decimal QuantidadeProduto { get; set; }
        [Column(Name = "NR_REGISTRO")]
        public string Registro { get; set; }
        [Column(Name = "NR_SEMENTES_DORMENTES")]
        public decimal QuantidadeSementesDormentes { get; set; }
        [Column(Name = "NR_SEMENTES_MORTAS")]
        public decimal QuantidadeSementesMortas { get; set; }
        /// <summary>
        /// The PR_ columns are plain decimals, and this class applies no range check to them.
        /// </summary>
        [Column(Name = "PR_GERMINACAO")]
        public decimal PercentualGerminacao { get; set; }
        [Column(Name = "PR_SEMENTES_DURA")]
        public decimal PercentualSementesDura { get; set; }
        [Column(Name = "PR_SEMENTES_PURA")]
        public decimal PercentualSementesPura { get; set; }
        [Column(Name = "PR_VIGOR")]
        public decimal PercentualVigor { get; set; }
        /// <summary>
        /// The class only carries this flag next to DataVencimento and performs no date check
        /// itself.
        /// </summary>
        [Column(Name = "X_VALIDAR_DT_VENCIMENTO")]
        public bool ValidarDataVencimento { get; set; }
    }
}
