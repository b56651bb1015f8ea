/*
 * Maps TBL_TRANSPORTES_CONHECIMENTO_FRETE_EVENTO_MULTIMODAL, one row per event linked to a
 * conhecimento by CodigoConhecimento, with the linked document key, the returned protocol, status,
 * environment and version, two nullable dates and the stored XML.
 */
using System;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.BD.Tabelas.Cte
{
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_EVENTO_MULTIMODAL")]
    public class TransporteConhecimentoFreteEventoMultimodal : TabelaBase
    {
        #region Atributos

        /// <summary>
        /// Identity key that the database generates on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
	    public int CodigoId { get; set; }

        [Column(Name = "CD_CONHECIMENTO")]
	    public int CodigoConhecimento { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "NR_CHAVE_DOCUMENTO_VINCULADO")]
        public string NumeroChaveDocumentoVinculado { get; set; }

        [Column(Name = "NR_PROTOCOLO_CCE")]
        public string NumeroProtocoloCce { get; set; }

        [Column(Name = "CD_STATUS_RETORNO_CCE")]
        public EStatusLancamento? CodigoStatusRetornoCce { get; set; }

        [Column(Name = "NR_AMBIENTE_CCE")]
        public int? NumeroAmbienteCce { get; set; }

        [Column(Name = "DS_VERSAO_CCE")]
        public string DescricaoVersaoCce { get; set; }

        /// <summary>
        /// DT_PROTOCOLO and DT_PROTOCOLO_EVENTO are separate nullable columns, and either can be
        /// null on its own.
        /// </summary>
        [Column (Name = "DT_PROTOCOLO")]
        public DateTime? DataProtocolo { get; set; }

        [Column(Name = "IM_XML")]
        public byte[] ImagemXml { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_CCE")]
        public string DescricaoStatusRetornoCce { get; set; }

        [Column(Name = "DT_PROTOCOLO_EVENTO")]
        public DateTime? DataProtocoloEvento { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so inserting a new instance without setting
        /// it writes an empty value.
        /// </summary>
        [Column(Name = "DS_REGISTRO_MULTI_MODAL")]
        public string DescricaoRegistroMultiModal { get; set; } = string.Empty;
        #endregion Atributos
    }
}
