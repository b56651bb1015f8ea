/*
 * Maps TBL_DECLARACAO_IMPORTACAO rows to objects for LinqToDB, one property per column as named in
 * the Column attributes. The class holds data only and inherits from TabelaBase. Required and
 * optional columns are told apart by nullable types, and the decimal amount and weight fields
 * default to zero when left unset.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_DECLARACAO_IMPORTACAO")]
    public class DeclaracaoImportacao : TabelaBase
    {
        /// <summary>
        /// The ID column is excluded from both INSERT and UPDATE. The database must generate it,
        /// and changing Codigo on a loaded object never rewrites the stored key.
        /// </summary>
        [Column(Name = "ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoFornecedor { get; set; }

        /// <summary>
        /// The transporter is optional, while CodigoFornecedor is a non-nullable int and is written
        /// as 0 if it is never assigned.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }

        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }

        /// <summary>
        /// NumeroDeclaracao is kept as a string, so its formatting is stored exactly as given and
        /// no numeric conversion takes place.
        /// </summary>
        [Column(Name = "NR_DI")]
        public string NumeroDeclaracao { get; set; }

        [Column(Name = "DT_REGISTRO")]
        public DateTime DataRegistro { get; set; }

        [Column(Name = "DS_LOCAL_DESEMBARACO")]
        public string LocalDesembaraco { get; set; }

        [Column(Name = "CD_UF_DESEMBARACO")]
        public int? CodigoUfDesembaraco { get; set; }

        /// <summary>
        /// DataRegistro is required, but DataDesembaraco may be NULL for a declaration that has no
        /// clearance date yet.
        /// </summary>
        [Column(Name = "DT_DESEMBARACO")]
        public DateTime? DataDesembaraco { get; set; }

        [Column(Name = "NR_VIA_TRANSPORTE")]
        public int NumeroViaTransporte { get; set; }

        [Column(Name = "VL_ADICIONAL_FRETE_RENOVACAO_MARINHA_MERCANTE")]
        public decimal ValorAdicionalFreteRenovacaoMarinhaMercante { get; set; }

        [Column(Name = "NR_FORMA_IMPORTACAO")]
        public int NumeroFormaImportacao { get; set; }

        [Column(Name = "CD_ADQUIRENTE_ENCOMENDANTE")]
        public int? CodigoAdquirenteEncomendante { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        /// <summary>
        /// Freight, insurance, weights, fees and VL_SISCOMEX are non-nullable decimals. An unset
        /// amount is written as 0 rather than NULL.
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_PESO_LIQUIDO")]
        public decimal ValorPesoLiquido { get; set; }

        [Column(Name = "VL_PESO_BRUTO")]
        public decimal ValorPesoBruto { get; set; }

        [Column(Name = "VL_TAXAS")]
        public decimal ValorTaxas { get; set; }

        [Column(Name = "DS_INFORMACAO_COMPLEMENTAR")]
        public string InformacaoComplementar { get; set; }

        [Column(Name = "VL_SISCOMEX")]
        public decimal ValorSiscomex { get; set; }

    }
}
