/*
 * Maps TBL_TRANSPORTES_CONHECIMENTO_FRETE_CARTA_CORRECAO_OS with the same columns and types as
 * TransporteConhecimentoFreteCartaCorrecao; the two classes share no code, so a column added to
 * one does not appear in the other.
 */
using LinqToDB.Mapping;
using System;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.BD.Tabelas.Cte
{
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_CARTA_CORRECAO_OS")]
    public class TransporteConhecimentoFreteCartaCorrecaoOs : TabelaBase
    {
        #region Atributos

        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
	    public int CodigoId { get; set; }

        /// <summary>
        /// Plain int columns with no association mapping, so every query has to write its own joins
        /// to the launch and its item.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
	    public int CodigoLancamento { get; set; }

	    [Column(Name = "CD_ITEM")]
	    public int CodigoItem { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "DT_CORRECAO")]
        public DateTime DataCorrecao { get; set; }

        /// <summary>
        /// Binary column that stays null until an XML payload is assigned.
        /// </summary>
        [Column(Name = "IM_XML")]
        public byte[] ImagemXml { get; set; }

        [Column(Name = "NR_PROTOCOLO_CCE")]
        public string NumeroProtocoloCce { get; set; }

        [Column(Name = "CD_STATUS_RETORNO_CCE")]
        public EStatusLancamento? CodigoStatusRetornoCce { get; set; }

        [Column(Name = "NR_AMBIENTE_CCE")]
        public int? NumeroAmbienteCce { get; set; }

        [Column(Name = "DS_VERSAO_CCE")]
        public string DescricaoVersaoCce { get; set; }

        /// <summary>
        /// Nullable protocol date, separate from DataCorrecao, which always holds a value.
        /// </summary>
        [Column(Name = "DT_PROTOCOLO_CCE")]
        public DateTime? DataProtocoloCce { get; set; }

        [Column(Name = "HR_CORRECAO")]
        public DateTime? HoraCorrecao { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_CCE")]
        public string DescricaoStatusRetornoCce { get; set; }

        [Column(Name = "DS_MOTIVO_CCE")]
        public string DescricaoMotivoCce { get; set; }
        #endregion Atributos
    }
}
