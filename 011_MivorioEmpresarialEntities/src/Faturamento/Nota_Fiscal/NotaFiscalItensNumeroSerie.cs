/*
 * Maps serial-number records of invoice items to TBL_NOTAS_FATURAMENTO_ITENS_NUMEROS_SERIE. Each
 * row is tied to an invoice and item line through CD_LANCAMENTO and CD_ITEM and carries material,
 * unit, serial number, note, quantity sold and audit fields. No property is marked IsPrimaryKey,
 * CD_ID included, and the class implements no interface.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_ITENS_NUMEROS_SERIE")]
    public class NotaFiscalItensNumeroSerie
    {
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizacao { get; set; }

        /// <summary>
        /// Nullable here, so a row may lack a material code, while the purchase-side serial entity
        /// uses a non-nullable int.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int? CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string Material { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string Unidade { get; set; }

        [Column(Name = "DS_NR_SERIE")]
        public string NumeroSerie { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "NR_QUANTIDADE_VENDA")]
        public decimal NumeroQuantidadeVenda { get; set; }
    }
}
