/*
 * Tests how CiotDfeMapper turns CIOT DTOs into Unimake DFe declaration and closing objects. Masked
 * documents, RNTRCs, plates and CEPs must come out as bare digits or clean text, and numbers must
 * come out as text in a fixed format. Which origin and destination fields are filled, and whether
 * the trip count is sent, depends on the location type and on whether a declaration or a closing
 * is being built. A second class tests that CiotFactory refuses to build an operation when the
 * branch settings lookup fails, and shows how it reports the lookup's errors.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Mapeamento;
using Mivorio.Empresarial.Utilitarios.Enums.CIOT;
using Unimake.Business.DFe.Servicos;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class CiotDfeMapperTestes
    {
        /// <summary>
        /// The base DTO uses punctuated CPF, CNPJ and CEP values, an RNTRC with a text prefix and
        /// CEP-based location, so each test can check the cleanup.
        /// </summary>
        private static CiotDto Ciot() => new CiotDto
        {
            CodigoOperacaoTransporte = "OP123",
            CodigoTipoOperacao = 1,
            DescricaoCnpjCpfContratado = "123.456.789-09",
            DescricaoRntrcContratado = "RNTRC 012345678",
            DescricaoCnpjCpfContratante = "12.345.678/0001-95",
            ValorFrete = 1500.5m,
            DataInicioViagem = new DateTime(2026, 3, 2),
            NumeroTipoLocalizacao = (int)EOrigemDestino.CEP,
            DescricaoCepOrigem = "89.800-000",
            DescricaoCepDestino = "88010-400",
            ValorDistanciaPercorrida = 520.4m,
            ValorPesoCarga = 1234.5m,
            CodigoCme = 7,
            NumeroQuantidadeViagens = 3
        };

        [Fact]
        public void DeclaracaoLevaDocumentosSoComDigitosPlacaLimpaEPagamentoNoCodigoDoCiot()
        {
            // The plate is lowercase with a hyphen, and the vehicle RNTRC has a hyphen, to check
            // normalisation inside the vehicle list.
            var veiculos = new List<CiotVeiculosDto> { new CiotVeiculosDto { DescricaoPlacaVeiculo = "abc-1d23", DescricaoAnttRntrcVeiculo = "0123-45678", NumeroEixos = "3" } };
            var contratantes = new List<CiotContratantesDto> { new CiotContratantesDto { CpfCnpjContratante = "98.765.432/0001-10" } };
            var pagamentos = new List<CiotPagamentosDto> { new CiotPagamentosDto { NumeroTipoPagamento = ETipoPagamento.Pix, ChavePix = "chave", CnpjCpfCreditado = "123.456.789-09", IndicadorPagamento = EIndicadorPagamento.APrazo } };

            var declaracao = new CiotDfeMapper().MapearDeclaracao(Ciot(), veiculos, contratantes, pagamentos);

            Assert.Equal("12345678909", declaracao.CpfCnpjContratado);
            // The prefix and the space are dropped, but the leading zero stays.
            Assert.Equal("012345678", declaracao.RNTRCContratado);
            Assert.Equal("12345678000195", declaracao.CpfCnpjContratante);
            // The decimal freight is passed on as a double with the same value.
            Assert.Equal(1500.5, declaracao.ValorFrete);
            Assert.Equal("ABC1D23", declaracao.Veiculos[0].Placa);
            Assert.Equal("012345678", declaracao.Veiculos[0].RNTRCVeiculo);
            Assert.Equal("89800000", declaracao.OrigemDestino[0].Origem.CepOrigem);
            // With CEP location, the municipality code is left null rather than empty.
            Assert.Null(declaracao.OrigemDestino[0].Origem.CodigoMunicipioOrigem);
            // A distance of 520.4 is sent as the whole number "520".
            Assert.Equal("520", declaracao.OrigemDestino[0].DistanciaPercorrida);
            // The declaration leaves the trip count null even though the DTO sets 3; the closing
            // test below shows it being sent there.
            Assert.Null(declaracao.OrigemDestino[0].QtdViagens);
            // The weight is written with a point and two decimals, so 1234.5 becomes "1234.50".
            Assert.Equal("1234.50", declaracao.DadosCarga.PesoCarga);
            Assert.Equal(TipoCargaCIOT.GranelSolido, declaracao.DadosCarga.CodigoTipoCarga);
            // The contractor list is cleaned the same way as the main documents.
            Assert.Equal(new[] { "98765432000110" }, declaracao.DadosCarga.ContratantesCargFrac);
            Assert.Equal(TipoPagamentoFreteCIOT.Pix, declaracao.InfPagamento[0].TipoPagamento);
            Assert.Equal(IndicadorPagamento.PagamentoPrazo, declaracao.InfPagamento[0].IndPagamento);
        }

        [Fact]
        public void EncerramentoPorMunicipioLevaCodigosDoMunicipioQuantidadeDeViagensEPesoTotal()
        {
            var ciot = Ciot();
            // Switching to municipality location makes the mapper use the RAIS municipality codes
            // instead of the CEPs, which are still set on the DTO.
            ciot.NumeroTipoLocalizacao = (int)EOrigemDestino.Municipio;
            ciot.CodigoRaisMunicipioOrigem = 4202404;
            ciot.CodigoRaisMunicipioDestino = 4205407;

            var encerramento = new CiotDfeMapper().MapearEncerramento(ciot);

            Assert.Equal("OP123", encerramento.CodigoIdentificacaoOperacao);
            Assert.Equal("4202404", encerramento.OrigemDestino[0].Origem.CodigoMunicipioOrigem);
            Assert.Equal("4205407", encerramento.OrigemDestino[0].Destino.CodigoMunicipioDestino);
            // The CEP still present on the DTO is not sent once municipality location is chosen.
            Assert.Null(encerramento.OrigemDestino[0].Origem.CepOrigem);
            Assert.Equal("3", encerramento.OrigemDestino[0].QtdViagens);
            // In the closing, the same weight goes to the total cargo weight field, formatted as
            // in the declaration.
            Assert.Equal("1234.50", encerramento.DadosCarga.PesoTotalCarga);
        }
    }
}

namespace Mivorio.Empresarial.Tests.Negocios
{
    using System.Linq;
    using Mivorio.Empresarial.Negocios.CIOT.Interfaces;
    using Mivorio.Empresarial.Negocios.Unimake.Ciot;
    using Mivorio.Empresarial.Utilitarios.Recursos;

    public class CiotFactoryTestes
    {
        /// <summary>
        /// This stub's branch lookup always reports failure, with two error messages and no
        /// settings.
        /// </summary>
        private class ConfiguracoesSemFilial : ICiotConfiguracoesServico
        {
            public ServicoResposta<CiotConfiguracoesDto> ObterPorFilial(long codigoFilial) =>
                ServicoResposta<CiotConfiguracoesDto>.Factory(false, new[] { "sem certificado", "sem RNTRC" }.Select(m => ServicoErro.Factory("", m, "")).ToList(), null);

            public ServicoResposta<CiotConfiguracoesDto> ObterPorId(long id) => throw new NotImplementedException();
            public ServicoResposta<long> Gravar(CiotConfiguracoesDto dto) => throw new NotImplementedException();
            public ServicoResposta Excluir(long ciotId) => throw new NotImplementedException();
        }

        [Fact]
        public void FilialSemConfiguracaoNaoCriaOperacaoEJuntaOsErrosDoServico()
        {
            // The factory throws InvalidOperationException for branch 7 instead of going on
            // without settings.
            var erro = Assert.Throws<InvalidOperationException>(() => new CiotFactory(new ConfiguracoesSemFilial()).CriarDeclaracaoOperacaoTransporte(7));

            // The message names the branch and joins the service's error messages with "; " in the
            // order they were returned.
            Assert.Equal("Configurações de CIOT não encontradas para a filial 7. Detalhes: sem certificado; sem RNTRC", erro.Message);
        }
    }
}
