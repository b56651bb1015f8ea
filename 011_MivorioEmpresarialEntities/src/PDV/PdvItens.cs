/*
 * Maps one item row of a PDV sale to TBL_PDV_ITENS for LINQ to SQL and offers it as an
 * IItemEstoqueLancamento, the element type of Pdv.Itens. CodigoLancamento holds CD_PDV, the key
 * column of Pdv, and that value groups items by their sale. Quantity, prices, rateado amounts and
 * tax fields are stored as given, and this class computes none of them from the others. The audit
 * fields tagged Campo(Ignorar = true) have no column and keep their default values after a load.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.PDV
{
	[Table(Name = "TBL_PDV_ITENS")]
	public class PdvItens : IItemEstoqueLancamento
	{
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
		public int Codigo { get; set; }

        [Column(Name = "CD_PDV")]
		public int CodigoLancamento { get; set; }

        [Column(Name = "DS_UNIDADE")]
		public string Unidade { get; set; }

        /// <summary>
        /// The rateado columns are stored as given, and nothing here checks them against
        /// ValorDesconto or ValorFrete on Pdv.
        /// </summary>
        [Column(Name = "VL_DESCONTO_RATEADO")]
		public decimal ValorDescontoRateado { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
		public decimal Quantidade { get; set; }
		
        [Column(Name = "VL_FRETE_RATEADO")]
		public decimal ValorFreteRateado { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public int CodigoUsuario { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public int CodigoUsuarioAtualizou { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public DateTime DataCadastro { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public DateTime DataAtualizacao { get; set; }
		
        /// <summary>
        /// CodigoLote and CodigoAlmoxarifado are nullable, so an item row may leave CD_LOTE and
        /// CD_ALMOXARIFADO NULL.
        /// </summary>
        [Column(Name = "CD_LOTE")]
		public int? CodigoLote { get; set; }
		
        [Column(Name = "CD_ALMOXARIFADO")]
		public int? CodigoAlmoxarifado { get; set; }
		
        [Column(Name = "CD_ITEM")]
		public int CodigoItem { get; set; }

        [Column(Name = "VL_TOTAL")]
		public decimal ValorTotal { get; set; }
		
        [Column(Name = "VL_UNITARIO")]
		public decimal ValorUnitario { get; set; }

        [Column(Name = "DS_CFOP")]
		public string DescricaoCFOP { get; set; }

        [Column(Name = "DS_CME")]
        public string DescricaoCME { get; set; }

        [Column(Name = "DS_NATUREZA")]
        public string DescricaoNatureza { get; set; }

        [Column(Name = "DS_SITTRIBUTARIA")]
        public string DescricaoSituacaoTributaria { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        /// <summary>
        /// CodigoMaterial is a long while CodigoItem is an int, so the two codes have different
        /// ranges.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public long CodigoMaterial { get; set; }

        [Column(Name = "VL_ACRESCIMO_RATEADO")]
        public decimal ValorAcrescimoRateado { get; set; }

		[Column(Name = "VL_PIS")]
		public decimal ValorPis { get; set; }

		[Column(Name = "VL_COFINS")]
		public decimal ValorCofins { get; set; }

		[Column(Name = "VL_ICMS")]
		public decimal ValorIcms { get; set; }

		[Column(Name = "VL_ISS")]
		public decimal ValorIss { get; set; }

		/// <summary>
		/// The IBS municipal, IBS estadual, CBS and imposto seletivo groups each keep base,
		/// aliquota and value in separate columns. No value here is derived from base times
		/// aliquota.
		/// </summary>
		[Column(Name = "VL_BASE_IBS_MUNICIPAL")]
		public decimal ValorBaseIbsMunicipal { get; set; }

		[Column(Name = "AL_IBS_MUNICIPAL")]
		public decimal AliquotaIbsMunicipal { get; set; }

		[Column(Name = "VL_IBS_MUNICIPAL")]
		public decimal ValorIBSMunicipal { get; set; }

		[Column(Name = "VL_BASE_IBS_ESTADUAL")]
		public decimal ValorBaseIbsEstadual { get; set; }

		[Column(Name = "AL_IBS_ESTADUAL")]
		public decimal AliquotaIbsEstadual { get; set; }

		[Column(Name = "VL_IBS_ESTADUAL")]
		public decimal ValorIBSEstadual { get; set; }

		[Column(Name = "VL_BASE_CBS")]
		public decimal ValorBaseCbs { get; set; }

		[Column(Name = "AL_CBS")]
		public decimal AliquotaCbs { get; set; }

		[Column(Name = "VL_CBS")]
		public decimal ValorCbs { get; set; }

		[Column(Name = "VL_BASE_IMPOSTO_SELETIVO")]
		public decimal ValorBaseIs { get; set; }

		[Column(Name = "AL_IMPOSTO_SELETIVO")]
		public decimal AliquotaIs { get; set; }

		[Column(Name = "VL_IMPOSTO_SELETIVO")]
		public decimal ValorIs { get; set; }
    }
}
