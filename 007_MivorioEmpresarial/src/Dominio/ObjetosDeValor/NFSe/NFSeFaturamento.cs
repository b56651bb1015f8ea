/*
 * Flat carrier for the data of one NFS-e: tomador, prestador and empresa identity and addresses,
 * municipality codes in several forms, service text, tax values, retained amounts, rates,
 * reductions, RPS and AIDF numbers, and protocol and status data. Every member is an auto-property
 * with no logic. Non-nullable members read 0, false or DateTime.MinValue when never set, while the
 * nullable ones start as null, so only the nullable members can tell an absent value from zero.
 */
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.NFSe
{
    public class NFSeFaturamento
    {
        public int cdLancamento { get; set; }
        public int cdEntidade { get; set; }
        public string cnpjTomador { get; set; }
        public string serie { get; set; }
        public int tipo { get; set; }
        public DateTime dataemissao { get; set; }
        public string inscricaomunicipalTomador { get; set; }
        /// <summary>
        /// regimeespecialtributacaoOld is a plain int while regimeespecialtributacao further down
        /// is int?; they are separate properties and nothing here copies one into the other.
        /// </summary>
        public int regimeespecialtributacaoOld { get; set; }
        public int optantesimplesnacional { get; set; }
        public int incentivadorcultural { get; set; }
        public int status { get; set; }
        public decimal valorservicos { get; set; }
        /// <summary>
        /// valordeducoes is decimal? and may be null, while valordeducoesmateriais is a plain
        /// decimal that reads 0 when unset.
        /// </summary>
        public decimal? valordeducoes { get; set; }
        public decimal valordeducoesmateriais { get; set; }
        /// <summary>
        /// Each tax name has up to three amounts in this class, for example valorinss, valorinssOld
        /// and valorinssretido, and setting one leaves the others unchanged.
        /// </summary>
        public decimal valorpis { get; set; }
        public decimal valorcofins { get; set; }
        public decimal valorinss { get; set; }
        public decimal valorcsll { get; set; }
        public decimal valorir { get; set; }
        public decimal valorpisOld { get; set; }
        public decimal valorcofinsOld { get; set; }
        public decimal valorinssOld { get; set; }
        public decimal valorirOld { get; set; }
        public decimal valorcsllOld { get; set; }
        public decimal valoriss { get; set; }
        public int issretido { get; set; }
        public decimal? outrasretencoesOld { get; set; }
        public decimal basecalculo { get; set; }
        public decimal valorissretido { get; set; }
        public string itemlistaservico { get; set; }
        public string codigocnae { get; set; }
        public string discriminacao { get; set; }
        public string discriminacaoAgrupada { get; set; }
        public int codigomunicipio { get; set; }
        public int codigoMunicipioTomador { get; set; }
        public string cnpjEmpresa { get; set; }
        public string inscricaomunicipalEmpresa { get; set; }
        public string enderecoTomador { get; set; }
        /// <summary>
        /// numeroTomador is int? and may be null, while numeroPrestador further down is a plain int
        /// that reads 0; neither can hold an address number with letters, unlike
        /// ImportacaoEntidade.numeroNumero, which is a string.
        /// </summary>
        public int? numeroTomador { get; set; }
        public string complementoTomador { get; set; }
        public string bairroTomador { get; set; }
        public string cepTomador { get; set; }
        public string ufTomador { get; set; }
        public string razaosocialTomador { get; set; }
        public string emailTomador { get; set; }
        /// <summary>
        /// The tomador phone appears under two pairs of names, nrDddTelefoneTomador with
        /// telefoneTomador and Nr_DDD_Telefone_Tomador with Telefone_Tomador, and these are four
        /// separate properties.
        /// </summary>
        public string nrDddTelefoneTomador { get; set; }
        public string telefoneTomador { get; set; }
        public string Nr_DDD_Telefone_Tomador { get; set; }
        public string Telefone_Tomador { get; set; }
        /// <summary>
        /// nrDocumento is int? while nrDocumentoNfse and nrNumeroNfse are long?, so only the long
        /// ones can hold numbers above 2147483647.
        /// </summary>
        public int? nrDocumento { get; set; }
        public decimal aliquota { get; set; }
        public DateTime horaDataemissao { get; set; }
        /// <summary>
        /// descontoincondicionadoOld is an int, so a fractional discount such as 12.50 fits only in
        /// descontoincondicionado, which is decimal?.
        /// </summary>
        public int descontoincondicionadoOld { get; set; }
        public decimal? descontocondicionado { get; set; }
        public decimal? descontoincondicionado { get; set; }
        public string protocolo { get; set; }
        public DateTime? dtProtocoloNfse { get; set; }
        public long? nrDocumentoNfse { get; set; }
        public int? nrNumeroLote { get; set; }
        public string inscricaoestadualTomador { get; set; }
        public string fantasiaTomador { get; set; }
        public decimal quantidade { get; set; }
        public decimal valorUnitario { get; set; }
        public string cidadetomador { get; set; }
        public string cidadeempresa { get; set; }
        public string ufEmpresa { get; set; }
        /// <summary>
        /// alirrf, alinss, alcsll, alpis and alcofins are decimal rates kept apart from aliquota
        /// and nrAliquotaIssAtividade.
        /// </summary>
        public decimal alirrf { get; set; }
        public decimal alinss { get; set; }
        public decimal alcsll { get; set; }
        public decimal alpis { get; set; }
        public decimal alcofins { get; set; }
        public string observacoes { get; set; }
        public string razaosocialEmpresa { get; set; }
        public decimal vltotalServicos { get; set; }
        public string codigoVerificacaoNfse { get; set; }
        public decimal valorTotal { get; set; }
        public decimal valorTotalNota { get; set; }
        public string codigoSiafiMunicipioTomador { get; set; }
        public string codigotributacaomunicipio { get; set; }
        public string codigoSiafiMunicipio { get; set; }
        public string codigotributacaoServico { get; set; }
        public decimal nrPercentualRedIss { get; set; }
        public string dsInfoAdicionalNfe { get; set; }
        public int cdServico { get; set; }
        public decimal valorinssretido { get; set; }
        public decimal valorcsllretido { get; set; }
        public decimal valorpisretido { get; set; }
        public decimal valorcofinsretido { get; set; }
        public decimal valorirrfretido { get; set; }
        public int cdStatus { get; set; }
        public int cdEmpresa { get; set; }
        public int cdFilial { get; set; }
        public int naturezaoperacao { get; set; }
        public int cdRps { get; set; }
        public int codigomunicipioServico { get; set; }
        public int? situacaoTributariaIss { get; set; }
        public int cdItem { get; set; }
        public int? cdSerieNf { get; set; }
        public DateTime dtAtualizacao { get; set; }
        public string dsMotivoCancelamento { get; set; }
        public decimal outrasretencoes { get; set; }
        public int? codigopais { get; set; }
        public string descricaoMunicipioPrestador { get; set; }
        public string ufPrestador { get; set; }
        public string enderecoPrestador { get; set; }
        public string bairroPrestador { get; set; }
        public string cepPrestador { get; set; }
        public int numeroPrestador { get; set; }
        public string complementoPrestador { get; set; }
        public string emailPrestador { get; set; }
        public string telefonePrestador { get; set; }
        public int tipopagamento { get; set; }
        public string unidade { get; set; }
        public string rgTomador { get; set; }
        public int? regimeespecialtributacao { get; set; }
        public string codigoSiafiServico { get; set; }
        public string cidadeSiafiServico { get; set; }
        public int? cdSerieEnviarDadosNfse { get; set; }
        public string serieEnviarDadosNfse { get; set; }
        public int? nrDocumentoEnviarDadosNfse { get; set; }
        public string dsFormaPagamento { get; set; }
        /// <summary>
        /// Nothing in this class ties the xExibirNumeroNfse flag to whether nrNumeroNfse has a
        /// value.
        /// </summary>
        public long? nrNumeroNfse { get; set; }
        public bool xExibirNumeroNfse { get; set; }
        public int? cdMunicipioServico { get; set; }
        /// <summary>
        /// The Nf-suffixed municipality fields such as codigomunicipioServicoNf, codigomunicipioNf
        /// and cidadeNf are separate properties from their unsuffixed counterparts.
        /// </summary>
        public int codigomunicipioServicoNf { get; set; }
        public string dsCidade { get; set; }
        public string dsUf { get; set; }
        public int? codigomunicipioNf { get; set; }
        public string codigoSiafiMunicipioNf { get; set; }
        public string codigotributacaomunicipioNf { get; set; }
        public string cidadeNf { get; set; }
        public string ufCidadeNf { get; set; }
        public string codigocnaePmfOld { get; set; }
        public int? codigopaisTomador { get; set; }
        public string codigocnaePmf { get; set; }
        public string codigocnaeServico { get; set; }
        public string itemlistaservicoLei116 { get; set; }
        public decimal nrAliquotaIssAtividade { get; set; }
        public int codigomunicipioPrestador { get; set; }
        public int? nrInscricaoMobiliariaPrestador { get; set; }
        public int? nrRpsAidf { get; set; }
        public int? nrSequencialAidf { get; set; }
        public int? cdIdAidf { get; set; }
        public string nrInscricaoEmpresaAidf { get; set; }
        public string nrCodVerificacaoAidf { get; set; }
        public string dsUfSiafiServico { get; set; }
        public DateTime? dtCompetencia { get; set; }
        public int codigoTributacaoTomador { get; set; }
        public int? cdObra { get; set; }
        public string dsObra { get; set; }
        public string nrCdObra { get; set; }
        public string nrCdArt { get; set; }
        public int? codigoSiafiServicoNf { get; set; }
        public int nrLocalTomador { get; set; }
        public string razaosocialPrestador { get; set; }
        public int regimetributacaoempresa { get; set; }
        public int? tipotributacaoprestador { get; set; }
        /// <summary>
        /// dtAdesaoSimplesNacional is a non-nullable DateTime, so a missing date reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime dtAdesaoSimplesNacional { get; set; }
        public decimal? valorcargatributos { get; set; }
        public decimal? percentualcargatributos { get; set; }
        public string fontecargatributos { get; set; }
        public int tributacaoimpostos { get; set; }
        public string observacoescabecalho { get; set; }
        public int? nrTipoTributacaoPrestador { get; set; }
        public int nrExibilidadeIssNfe { get; set; }
        /// <summary>
        /// listaNfse holds instances of this same type, so instances can nest to any depth, and
        /// nothing here stops an instance from appearing in its own list.
        /// </summary>
        public IEnumerable<NFSeFaturamento> listaNfse { get; set; }
        public string InscricaoMunicipalIntermediarioServico { get; set; }
        public string CNPJIntermediarioServico { get; set; }
        public string RazaoSocialIntermediarioServico { get; set; }
        /// <summary>
        /// DescontaRetencaoTotalNF has the same name and type as the flag in
        /// RetencaoImpostosDadosNotaECliente; this class does not copy between them.
        /// </summary>
        public bool DescontaRetencaoTotalNF { get; set; }
        /// <summary>
        /// The five ValorReducao amounts are plain decimals that read 0 when unset, separate from
        /// valordeducoes and valordeducoesmateriais.
        /// </summary>
        public decimal ValorReducaoAlimentacao { get; set; }
        public decimal ValorReducaoTransporte { get; set; }
        public decimal ValorReducaoSubContratado { get; set; }
        public decimal ValorReducaoAssistenciaMedica { get; set; }
        public decimal ValorReducaoMateriais { get; set; }
        public int? CodigoMunicipioEmissor { get; set; }
        public int? CodigoMunicipioExterior { get; set; }
        public string token { get; set; }
    }
}
