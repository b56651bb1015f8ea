/*
 * Builds the Unimake CIOT XML objects for declaring, closing, cancelling and correcting a
 * transport operation, starting from the local CIOT DTOs. Each public Mapear method builds one
 * request. The declaration, closure and correction requests share private helpers for route and
 * cargo. The declaration alone also uses the helpers for vehicles and payments. Tax IDs, RNTRC
 * codes and CEPs are cut down to digits, and plates to upper-case letters and digits. Weights and
 * distances are written as invariant-culture strings. The class keeps no state, so its methods can
 * be called in any order.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Unimake.Business.DFe.Xml.CIOT;

namespace Mivorio.Empresarial.Negocios.CIOT.Mapeamento
{
    /// <summary>
    /// Holds no fields, so one instance can be shared or recreated freely.
    /// </summary>
    public class CiotDfeMapper
    {
        /// <summary>
        /// ciot must not be null, because several of its members are read without a null check. A
        /// null veiculos or pagamentos list becomes an empty list, but a null contratantes list
        /// leaves ContratantesCargFrac null.
        /// </summary>
        public DeclaracaoOperacaoTransporte MapearDeclaracao(
            CiotDto ciot,
            List<CiotVeiculosDto> veiculos,
            List<CiotContratantesDto> contratantes,
            List<CiotPagamentosDto> pagamentos)
        {
            // TipoOperacao is a direct numeric cast, so CodigoTipoOperacao must use the same
            // values as Unimake's enum. Missing declaration or trip dates fall back to the current
            // local time.
            var declaracaoOperacaoTransporte = new DeclaracaoOperacaoTransporte
            {
                TipoOperacao = (global::Unimake.Business.DFe.Servicos.TipoOperacaoTransporteCIOT)ciot.CodigoTipoOperacao,
                CpfCnpjContratado = UtilitarioTexto.RemoverNaoNumericos(ciot.DescricaoCnpjCpfContratado),
                RNTRCContratado = UtilitarioTexto.RemoverNaoNumericos(ciot.DescricaoRntrcContratado),
                CpfCnpjContratante = UtilitarioTexto.RemoverNaoNumericos(ciot.DescricaoCnpjCpfContratante),
                RNTRCContratante = UtilitarioTexto.RemoverNaoNumericos(ciot.DescricaoRntrcContratante),
                CpfCnpjDestinatario = UtilitarioTexto.RemoverNaoNumericos(ciot.DescricaoCnpjCpfDestinatario),
                ValorFrete = (double)ciot.ValorFrete,
                DataDeclaracao = ciot?.DataDeclaracao ?? DateTime.Now,
                IndContingencia = ciot.BoolContingencia,
                DataInicioViagem = ciot?.DataInicioViagem ?? DateTime.Now,
                DataFimViagem = ciot?.DataFimViagem ?? DateTime.Now,
                Veiculos = MapearVeiculos(veiculos),
                OrigemDestino = MapearOrigemDestino(ciot),
                DadosCarga = MapearDadosCarga(ciot, contratantes),
                InfPagamento = MapearPagamentos(pagamentos),
                InfIndicadoresOperacionais = new IndicadoresOperacionais
                {
                    IndAltoDesempenho = ciot.BoolAltoDesempenho,
                    IndRetornoVazio = ciot.BoolRetornoVazio,
                    ComposicaoVeicular = ciot.BoolComposicaoVeicular
                }
            };

            return declaracaoOperacaoTransporte;
        }

        /// <summary>
        /// A closure carries only the operation code, the route with its trip count and the total
        /// weight. The weight uses "F2" with the invariant culture, so 1234.5 becomes "1234.50"
        /// with a dot in any locale.
        /// </summary>
        public EncerramentoOperacaoTransporte MapearEncerramento(CiotDto ciot)
        {
            var operacaoTransporte = new EncerramentoOperacaoTransporte
            {
                CodigoIdentificacaoOperacao = ciot.CodigoOperacaoTransporte,
                OrigemDestino = MapearOrigemDestino(ciot, incluirQtdViagens: true),
                DadosCarga = new DadosCargaEncerramento
                {
                    PesoTotalCarga = ciot.ValorPesoCarga.ToString("F2", CultureInfo.InvariantCulture)
                }
            };

            return operacaoTransporte;
        }

        /// <summary>
        /// A cancellation needs nothing but the operation code and the justification text, both
        /// copied as they are.
        /// </summary>
        public CancelamentoOperacaoTransporte MapearCancelamento(CiotDto ciot)
        {
            var operacaoTransporte = new CancelamentoOperacaoTransporte
            {
                CodigoIdentificacaoOperacao = ciot.CodigoOperacaoTransporte,
                MotivoCancelamento = ciot.DescricaoJustificativaCancelamento
            };

            return operacaoTransporte;
        }

        /// <summary>
        /// Fills the same cargo fields as MapearDadosCarga but leaves out the contractors list. The
        /// route is mapped without the trip count.
        /// </summary>
        public RetificacaoOperacaoTransporte MapearRetificacao(CiotDto ciot)
        {
            var operacaoTransporte = new RetificacaoOperacaoTransporte
            {
                CodigoIdentificacaoOperacao = ciot.CodigoOperacaoTransporte,
                ValorFrete = (double)ciot.ValorFrete,
                DataFimViagem = ciot?.DataFimViagem ?? DateTime.Now,
                OrigemDestino = MapearOrigemDestino(ciot),
                DadosCarga = new DadosCarga
                {
                    CodigoNaturezaCarga = ciot.CodigoCme?.ToString(),
                    PesoCarga = ciot.ValorPesoCarga.ToString("F2", CultureInfo.InvariantCulture),
                    CodigoTipoCarga = ObterTipoCarga(ciot.CodigoTipoCarga)
                }
            };
            return operacaoTransporte;
        }

        /// <summary>
        /// For example, "abc-1d23" becomes "ABC1D23". The ?. keeps a null result from the cleaning
        /// call from throwing.
        /// </summary>
        private string FormatarPlaca(string placa)
        {
            return UtilitarioTexto.RemoverNaoAlfanumericos(placa)?.ToUpperInvariant();
        }

        /// <summary>
        /// A zero or negative code falls back to GranelSolido. Any positive value is cast with no
        /// range check.
        /// </summary>
        private global::Unimake.Business.DFe.Servicos.TipoCargaCIOT ObterTipoCarga(int codigoTipoCarga)
        {
            if (codigoTipoCarga > 0)
            {
                return (global::Unimake.Business.DFe.Servicos.TipoCargaCIOT)codigoTipoCarga;
            }
            return global::Unimake.Business.DFe.Servicos.TipoCargaCIOT.GranelSolido;
        }

        /// <summary>
        /// Plates are normalized by FormatarPlaca. A null axle count becomes a null string instead
        /// of "0".
        /// </summary>
        private List<Veiculo> MapearVeiculos(List<CiotVeiculosDto> veiculos)
        {
            return veiculos?.Select(v => new Veiculo
            {
                Placa = FormatarPlaca(v.DescricaoPlacaVeiculo),
                RNTRCVeiculo = UtilitarioTexto.RemoverNaoNumericos(v.DescricaoAnttRntrcVeiculo),
                NumeroEixos = v.NumeroEixos?.ToString()
            }).ToList() ?? new List<Veiculo>();
        }

        /// <summary>
        /// Only MapearEncerramento sets incluirQtdViagens, because only the closure reports how
        /// many trips were made.
        /// </summary>
        private List<OrigemDestino> MapearOrigemDestino(CiotDto ciot, bool incluirQtdViagens = false)
        {
            var origem = new Origem();
            var destino = new Destino();
            // NumeroTipoLocalizacao decides which one of the three ways of giving a location gets
            // filled.
            var tipoLocalizacao = (Mivorio.Empresarial.Utilitarios.Enums.CIOT.EOrigemDestino)ciot.NumeroTipoLocalizacao;

            // Only the fields for the chosen way are set. A value that matches none of the three
            // cases leaves Origem and Destino empty, with no exception.
            switch (tipoLocalizacao)
            {
                case Mivorio.Empresarial.Utilitarios.Enums.CIOT.EOrigemDestino.Municipio:
                    origem.CodigoMunicipioOrigem = ciot.CodigoRaisMunicipioOrigem?.ToString();
                    destino.CodigoMunicipioDestino = ciot.CodigoRaisMunicipioDestino?.ToString();
                    break;
                case Mivorio.Empresarial.Utilitarios.Enums.CIOT.EOrigemDestino.CEP:
                    origem.CepOrigem = UtilitarioTexto.RemoverNaoNumericos(ciot.DescricaoCepOrigem);
                    destino.CepDestino = UtilitarioTexto.RemoverNaoNumericos(ciot.DescricaoCepDestino);
                    break;
                case Mivorio.Empresarial.Utilitarios.Enums.CIOT.EOrigemDestino.LatitudeLongitude:
                    origem.LatitudeOrigem = ciot.DescricaoLatOrigem;
                    origem.LongitudeOrigem = ciot.DescricaoLongOrigem;
                    destino.LatitudeDestino = ciot.DescricaoLatDestino;
                    destino.LongitudeDestino = ciot.DescricaoLongDestino;
                    break;
            }

            // The distance uses "F0", so it is rounded to a whole number: 152.6 becomes "153".
            var ori = new OrigemDestino
            {
                Origem = origem,
                Destino = destino,
                DistanciaPercorrida = ciot.ValorDistanciaPercorrida.ToString("F0", CultureInfo.InvariantCulture)
            };

            if (incluirQtdViagens)
            {
                ori.QtdViagens = ciot.NumeroQuantidadeViagens?.ToString();
            }

            // There is always exactly one origin and destination pair, wrapped in a list to fit
            // the XML model.
            return new List<OrigemDestino> { ori };
        }

        private DadosCarga MapearDadosCarga(CiotDto ciot, List<CiotContratantesDto> contratantes)
        {
            var dadosCarga = new DadosCarga();
            dadosCarga.CodigoNaturezaCarga = ciot.CodigoCme?.ToString();
            dadosCarga.PesoCarga = ciot.ValorPesoCarga.ToString("F2", CultureInfo.InvariantCulture);
            dadosCarga.CodigoTipoCarga = ObterTipoCarga(ciot.CodigoTipoCarga);
            // Each contractor's CPF/CNPJ is reduced to digits, in the same order as the input
            // list.
            dadosCarga.ContratantesCargFrac = contratantes?.Select(c => UtilitarioTexto.RemoverNaoNumericos(c.CpfCnpjContratante)).ToList();

            return dadosCarga;
        }

        private List<InfPagamento> MapearPagamentos(List<CiotPagamentosDto> pagamentos)
        {
            // The local payment type is shifted up by one before the cast, so a local value of 0
            // becomes Unimake's value 1. IndicadorPagamento is cast with no shift. A null list
            // yields an empty list.
            return pagamentos?.Select(p => new InfPagamento
            {
                TipoPagamento = (global::Unimake.Business.DFe.Servicos.TipoPagamentoFreteCIOT)((int)p.NumeroTipoPagamento + 1),
                ChavePix = p.ChavePix,
                CpfCnpjCreditado = UtilitarioTexto.RemoverNaoNumericos(p.CnpjCpfCreditado),
                IdentificadorPix = p.IndicadorPagamentoPix,
                IndPagamento = (global::Unimake.Business.DFe.Servicos.IndicadorPagamento)p.IndicadorPagamento
            }).ToList() ?? new List<InfPagamento>();
        }
    }
}
