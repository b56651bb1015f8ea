/*
 * Maps rows of TBL_NOTAS_FISCAIS_INTEGRACOES_API, each holding an invoice's number, series, access
 * key, total, XML and PDF bytes, and the company, branch, launch and integration codes it came
 * from. The attributes split the columns into three groups: a key the database fills, columns
 * written only on insert, and columns that an Update rewrites.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento
{
    [Table(Name = "TBL_NOTAS_FISCAIS_INTEGRACOES_API")]
    public class NotasFiscaisIntegracoesApi
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ID out of INSERT statements, so the database supplies the value
        /// and any Codigo set beforehand is ignored.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public Int64 Codigo { get; set; }

        /// <summary>
        /// SkipOnUpdate here and on the other identifying columns below fixes them at insert time,
        /// so an Update changes only the document, value, file, flag, client and DT_ATUALIZACAO
        /// columns.
        /// </summary>
        [Column(Name = "CD_EMPRESA", SkipOnUpdate = true)]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL", SkipOnUpdate = true)]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_LANCAMENTO", SkipOnUpdate = true)]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string Documento { get; set; }

        [Column(Name = "CD_SERIE_NF")]
        public string Serie { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveAcesso { get; set; }

        [Column(Name = "VL_TOTAL_NOTA")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }

        [Column(Name = "IM_XML")]
        public byte[] ArquivoXml { get; set; }

        [Column(Name = "IM_DANFE_PDF")]
        public byte[] DanfePdf { get; set; }

        [Column(Name = "CD_CLIENTE_MERCOS")]
        public Int64 CodigoClienteMercos { get; set; }

        [Column(Name = "CD_PEDIDO_MERCOS", SkipOnUpdate = true)]
        public Int64 CodigoPedidoMercos { get; set; }

        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column(Name = "CD_INTEGRACAO", SkipOnUpdate = true)]
        public int CodigoIntegracao { get; set; }
        
        [Column(Name = "DT_INTEGRACAO", SkipOnUpdate = true)]
        public DateTime DataIntegracao { get; set; }
        
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
