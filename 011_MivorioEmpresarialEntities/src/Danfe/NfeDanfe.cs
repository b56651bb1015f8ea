/*
 * Maps each row of TMP_NFE_DANFE through LINQ to SQL attributes into one flat object. The object
 * combines issuer, recipient and carrier data, vehicle plates, volume data, tax bases and totals,
 * protocol data and three image columns. The Column names, not the property names, bind the data,
 * so renaming a property is harmless but changing a Name string breaks the mapping. Codigo is the
 * only primary key. Which columns accept NULL follows the property types: nullable ints, dates and
 * byte arrays can hold it, while plain decimals and ints cannot.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Danfe
{
    [Table(Name = "TMP_NFE_DANFE")]
    public class NfeDanfe
    {
        /// <summary>
        /// Rates (AL_ prefix) and amounts (VL_ prefix) are separate columns; nothing in this class
        /// derives one from the other.
        /// </summary>
        [Column(Name = "AL_FUNRURAL")] public decimal AliquotaFunrural { get; set; }
        /// <summary>
        /// Client and freight codes are nullable, so a row can lack them, while CodigoLancamento
        /// and CodigoOperacao are plain ints that read 0 on an object never loaded.
        /// </summary>
        [Column(Name = "CD_CLIENTE")] public int? CodigoCliente { get; set; }
        [Column(Name = "CD_FRETE")] public int? CodigoFrete { get; set; }
        /// <summary>
        /// The key LINQ to SQL uses to identify and track this entity.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)] public int Codigo { get; set; }
        [Column(Name = "CD_LANCAMENTO")] public int CodigoLancamento { get; set; }
        [Column(Name = "CD_OPERACAO  ")] public int CodigoOperacao { get; set; }
        [Column(Name = "CD_STATUS_NFE_RETORNO")] public int? CodigoStatusNfeRetorno { get; set; }
        [Column(Name = "CD_USUARIO")] public int CodigoUsuario { get; set; }
        /// <summary>
        /// Bairro, cidade, endereço and UF come in _CLIENTE, _EMITENTE and _TRANSPORTADOR variants,
        /// each a separate string column.
        /// </summary>
        [Column(Name = "DS_BAIRRO_CLIENTE")] public string BairroCliente { get; set; }
        [Column(Name = "DS_BAIRRO_EMITENTE")] public string BairroEmitente { get; set; }
        [Column(Name = "DS_BAIRRO_TRANSPORTADOR")] public string BairroTransportador { get; set; }
        [Column(Name = "DS_CIDADE_CLIENTE")] public string CidadeCliente { get; set; }
        [Column(Name = "DS_CIDADE_EMITENTE")] public string CidadeEmitente { get; set; }
        [Column(Name = "DS_CIDADE_TRANSPORTADOR")] public string CidadeTransportadora { get; set; }
        [Column(Name = "DS_CLIENTE")] public string Cliente { get; set; }
        [Column(Name = "DS_COMPLEMENTO_CLIENTE")] public string ComplementoCliente { get; set; }
        [Column(Name = "DS_EMAIL_EMITENTE")] public string Email { get; set; }
        [Column(Name = "DS_EMITENTE")] public string Emitente { get; set; }
        [Column(Name = "DS_ENDERECO_CLIENTE")] public string EnderecoCliente { get; set; }
        [Column(Name = "DS_ENDERECO_EMITENTE")] public string EnderecoEmitente { get; set; }
        [Column(Name = "DS_ENDERECO_TRANSPORTADOR")] public string EnderecoTransportador { get; set; }
        /// <summary>
        /// Especie, Marca and NumeracaoVolumes are strings; the related Quantidade is the only
        /// nullable decimal in the class, so a missing count stays null rather than 0.
        /// </summary>
        [Column(Name = "DS_ESPECIE")] public string Especie { get; set; }
        [Column(Name = "DS_HOME_PAGE_EMITENTE")] public string HomePageEmitente { get; set; }
        [Column(Name = "DS_MARCA")] public string Marca { get; set; }
        [Column(Name = "DS_NUMERACAO_VOLUMES")] public string NumeracaoVolumes { get; set; }
        [Column(Name = "DS_OBS")] public string Obs { get; set; }
        [Column(Name = "DS_ORIGEM_NF")] public string OrigemNf { get; set; }
        [Column(Name = "DS_TRANSPORTADOR")] public string Tranportador { get; set; }
        [Column(Name = "DS_UF_CLIENTE")] public string UfCliente { get; set; }
        [Column(Name = "DS_UF_EMITENTE")] public string UfEmitente { get; set; }
        /// <summary>
        /// There are three plate slots (main, REBOQUE and REBOQUE_EXTRA), each with its own plate
        /// number, UF and ANTT column.
        /// </summary>
        [Column(Name = "DS_UF_PLACA")] public string UfPlaca { get; set; }
        [Column(Name = "DS_UF_PLACA_REBOQUE")] public string UfPlacaReboque { get; set; }
        [Column(Name = "DS_UF_PLACA_REBOQUE_EXTRA")] public string UfPlacaReboqueExtra { get; set; }
        [Column(Name = "DS_UF_TRANSPORTADOR")] public string UfTransportador { get; set; }
        /// <summary>
        /// Every date here is nullable, so unset dates stay null instead of DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_EMISSAO")] public DateTime? Emissao { get; set; }
        [Column(Name = "DT_PROTOCOLO_NFE")] public DateTime? ProtocoloNfe { get; set; }
        [Column(Name = "DT_SAIDA")] public DateTime? Saida { get; set; }
        /// <summary>
        /// HR_SAIDA is mapped apart from DT_SAIDA, so either one may be null independently of the
        /// other.
        /// </summary>
        [Column(Name = "HR_SAIDA")] public DateTime? HoraSaida { get; set; }
        /// <summary>
        /// Barcode, logo and QR code come in as raw byte arrays, which are null when the column is
        /// NULL; nothing here checks their content or format.
        /// </summary>
        [Column(Name = "IM_CODIGO_BARRAS")] public byte[] CodigoBarras { get; set; }
        [Column(Name = "IM_LOGOMARCA")] public byte[] LogoMarca { get; set; }
        [Column(Name = "IM_QRCODE")] public byte[] QrCode { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")] public decimal AliquotaTributosNf { get; set; }
        [Column(Name = "NR_ANTT")] public string Antt { get; set; }
        [Column(Name = "NR_ANTT_REBOQUE")] public string AnttReboque { get; set; }
        [Column(Name = "NR_ANTT_REBOQUE_EXTRA")] public string AnttReboqueExtra { get; set; }
        [Column(Name = "NR_CEP_CLIENTE")] public string CepCliente { get; set; }
        [Column(Name = "NR_CEP_FILIAL")] public string CepFilial { get; set; }
        /// <summary>
        /// Access keys, CEPs and CPF/CNPJ values are strings, which keeps the leading zeros that a
        /// numeric column would drop.
        /// </summary>
        [Column(Name = "NR_CHAVE_FSDA")] public string ChaveFsda { get; set; }
        [Column(Name = "NR_CHAVE_NFE")] public string ChaveNfe { get; set; }
        [Column(Name = "NR_CPFCNPJ_CLIENTE")] public string CPFCNPJCliente { get; set; }
        [Column(Name = "NR_CPFCNPJ_EMITENTE")] public string CPFCNPJEmitente { get; set; }
        [Column(Name = "NR_CPFCNPJ_TRANSPORTADOR ")] public string CPFCNPJTransportador { get; set; }
        [Column(Name = "NR_DDD_CLIENTE")] public string DDDCliente { get; set; }
        [Column(Name = "NR_DDD_EMITENTE")] public string DDDEmitente { get; set; }
        /// <summary>
        /// NumeroDocumento is a non-nullable int, while the series comes from two columns:
        /// NumeroSerie as a string and SerieDanfe as a nullable int.
        /// </summary>
        [Column(Name = "NR_DOCUMENTO")] public int NumeroDocumento { get; set; }
        [Column(Name = "NR_IE_CLIENTE")] public string InscricaoEstadualCliente { get; set; }
        [Column(Name = "NR_IE_EMITENTE")] public string InscricaoEstadualEmitente { get; set; }
        [Column(Name = "NR_IE_SUBSTITUTO_EMITENTE")] public string InscricaoEstadualSubstitutoEmitente { get; set; }
        [Column(Name = "NR_IE_TRANSPORTADOR")] public string InscricaoEstadualTrasportador { get; set; }
        [Column(Name = "NR_INSCMUNICIPAL_EMITENTE")] public string InscricaoMunicipalEmitente { get; set; }
        /// <summary>
        /// Street numbers are int?, so a non-numeric number cannot be represented and an absent
        /// number stays null.
        /// </summary>
        [Column(Name = "NR_NUMERO_CLIENTE")] public int? NumeroCliente { get; set; }
        [Column(Name = "NR_NUMERO_EMITENTE")] public int? NumeroEmitente { get; set; }
        [Column(Name = "NR_NUMERO_TRANSPORTADOR  ")] public int? NumeroTransportadora { get; set; }
        [Column(Name = "NR_ORDEM_COMPRA")] public string OrdemCompra { get; set; }
        /// <summary>
        /// Weights are non-nullable decimals, so an object that is never filled reads 0 for both.
        /// </summary>
        [Column(Name = "NR_PESO_BRUTO")] public decimal PesoBruto { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO")] public decimal PesoLiquido { get; set; }
        [Column(Name = "NR_PLACA")] public string NumeroPlaca { get; set; }
        [Column(Name = "NR_PLACA_REBOQUE")] public string NumeroPlacaReboque { get; set; }
        [Column(Name = "NR_PLACA_REBOQUE_EXTRA")] public string NumeroPlacaReboqueExtra { get; set; }
        [Column(Name = "NR_PROTOCOLO_NFE")] public string NumeroProtocoloNfe { get; set; }
        [Column(Name = "NR_QUANTIDADE")] public decimal? Quantidade { get; set; }
        [Column(Name = "NR_SERIE")] public string NumeroSerie { get; set; }
        [Column(Name = "NR_SERIE_DANFE")] public int? SerieDanfe { get; set; }
        [Column(Name = "NR_TELEFONE_CLIENTE")] public string NumeroTelefoneCliente { get; set; }
        [Column(Name = "NR_TELEFONE_EMITENTE")] public string NumeroTelefoneEmitente { get; set; }
        /// <summary>
        /// A plain int code; this class does not interpret its values.
        /// </summary>
        [Column(Name = "NR_TIPO_NFE")] public int TipoNfe { get; set; }
        [Column(Name = "PR_COTA_CAPITAL_FUNRURAL ")] public decimal CotaCapitalFunrural { get; set; }
        /// <summary>
        /// Bases and monetary totals are non-nullable decimals: they cannot hold NULL, and on an
        /// unset object they read 0.
        /// </summary>
        [Column(Name = "VL_BASE_ICMS")] public decimal BaseIcms { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")] public decimal BaseIcmsSubst { get; set; }
        [Column(Name = "VL_BASE_ISS")] public decimal ValorBaseIss { get; set; }
        [Column(Name = "VL_DESCONTO")] public decimal ValorDesconto { get; set; }
        [Column(Name = "VL_FRETE")] public decimal ValorFrete { get; set; }
        [Column(Name = "VL_FUNRURAL")] public decimal ValorFunrural { get; set; }
        [Column(Name = "Vl_ICMS")] public decimal ValorIcms { get; set; }
        [Column(Name = "Vl_ICMS_SUBST")] public decimal ValorIcmsSubst { get; set; }
        [Column(Name = "Vl_IPI")] public decimal ValorIpi { get; set; }
        [Column(Name = "Vl_ISS")] public decimal ValorIss { get; set; }
        [Column(Name = "VL_OUTRAS")] public decimal ValorOutras { get; set; }
        [Column(Name = "VL_PRODUTOS")] public decimal ValorProdutos { get; set; }
        [Column(Name = "VL_ROYALTIE")] public decimal ValorRoyaltie { get; set; }
        [Column(Name = "VL_SEGURO")] public decimal ValorSeguro { get; set; }
        [Column(Name = "VL_SERVICOS")] public decimal ValorServicoes { get; set; }
        [Column(Name = "VL_TOTAL")] public decimal ValorTotal { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF")] public decimal ValorTributosNf { get; set; }
        /// <summary>
        /// The SENAR, PIS and COFINS columns use the same decimal convention and come after the
        /// otherwise alphabetical run of column names.
        /// </summary>
        [Column(Name = "AL_SENAR")] public decimal AliquotaSenar { get; set; }
        [Column(Name = "VL_SENAR")] public decimal ValorSenar { get; set; }
        [Column(Name = "VL_PIS")] public decimal ValorPIS { get; set; }
        [Column(Name = "VL_COFINS")] public decimal ValorCofins { get; set; }
    }
}
