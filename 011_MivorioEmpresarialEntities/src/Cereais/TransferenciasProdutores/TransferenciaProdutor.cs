/*
 * Maps a transfer between producers to TBL_CEREAIS_TRANSFERENCIA_PRODUTORES with LINQ to SQL
 * attributes, keyed by CD_TRANSFERENCIA. DadosTransferenciaProdutor extends it with description
 * columns, so columns added here are inherited there too.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Cereais.Abstratas;

namespace Mivorio.Empresarial.Entities.Cereais.TransferenciasProdutores
{
    [Table(Name = "TBL_CEREAIS_TRANSFERENCIA_PRODUTORES")]
    public class TransferenciaProdutor : MonsantoBase, IEntidadeBase
    {
        #region atributos de classe

        [Column(Name = "CD_TRANSFERENCIA", IsPrimaryKey = true)]
        public int CodigoTransferencia { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "CD_OPERACAO")]
        public int CodigoOperacao { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_PRODUTOR_SAIDA")]
        public int CodigoProdutorSaida { get; set; }

        [Column(Name = "CD_PRODUTOR_ENTRADA")]
        public int CodigoProdutorEntrada { get; set; }

        /// <summary>
        /// Productive units may be null on either side, while both producer codes are required.
        /// </summary>
        [Column(Name = "CD_UNIDADE_PRODUTIVA_SAIDA")]
        public int? CodigoUnidadeProdutivaSaida { get; set; }

        [Column(Name = "CD_UNIDADE_PRODUTIVA_ENTRADA")]
        public int? CodigoUnidadeProdutivaEntrada { get; set; }

        /// <summary>
        /// Weight is a whole int, unlike the decimal values below, so fractional weights can't be
        /// stored.
        /// </summary>
        [Column(Name = "NR_PESO")]
        public int Peso { get; set; }

        /// <summary>
        /// Rate, unit price and discount value are stored independently; no value is computed from
        /// Peso here, so callers must set ValorDesconto themselves.
        /// </summary>
        [Column(Name = "AL_DESCONTO")]
        public decimal AliquotaDesconto { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime? DataLancamento { get; set; }

        /// <summary>
        /// Required int here, while ContratoRcv.CodigoSafra is nullable; an unset safra is written
        /// as 0.
        /// </summary>
        [Column(Name = "CD_SAFRA")]
        public int CodigoSafra { get; set; }

        [Column(Name = "CD_VARIEDADE")]
        public int? CodigoVariedade { get; set; }

        [Column(Name = "DS_RENDIMENTO")]
        public string DescricaoRendimento { get; set; }

        /// <summary>
        /// The two rendimento parts are separate nullable ints next to the free text in
        /// DescricaoRendimento; nothing here keeps them in step.
        /// </summary>
        [Column(Name = "NR_RENDIMENTO_INTEIRO")]
        public int? ValorRendimentoInteiro { get; set; }

        [Column(Name = "NR_RENDIMENTO_QUEBRADO")]
        public int? ValorRendimentoQuebrado { get; set; }
        #endregion atributos de classe
    }
}
