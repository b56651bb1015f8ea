/*
 * Converts a stored customer (tomador) record into the DTO that the TecnoSpeed tomador client
 * expects, and interprets that client's replies. The constructor creates an entity lookup service
 * over the given context and a tomador client for the chosen environment with a fixed token.
 * Derived classes call PopularTomadorDTo to assemble a request; it fills the address and phone
 * through private helpers. They call TratarRetornoCadastroTomador to turn a response into a DTO,
 * an exception or null.
 */
using IntegradorTerceiroDocFiscal;
using IntegradorTerceiroDocFiscal.DTos;
using IntegradorTerceiroDocFiscal.Entidades;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Retorno;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Tomador;
using IntegradorTerceiroDocFiscal.Entidades.Enums;
using IntegradorTerceiroDocFiscal.Entidades.Interfaces;
using IntegradorTerceiroDocFiscal.DTos.Nfse;
using Newtonsoft.Json;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.TecnoSpeedIntegracao;
using Mivorio.Empresarial.Negocios.Cadastros;
using System;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Tomador
{
    public class TomadorTecnoSpeedRequisicoesBase
    {
        protected readonly IMetodosTomador _requisicoesTomador;
        protected readonly BuscaEntidadeServico _buscaEntidadeServico;

        public TomadorTecnoSpeedRequisicoesBase(BancoContextoBase contexto, IntegradorTerceiroDocFiscal.Enums.AmbienteEnum ambienteEnum)
        {
            _buscaEntidadeServico = new BuscaEntidadeServico(contexto);
            _requisicoesTomador = new IntegradorDocFiscal().CriarTecnoSpeedTomadorRequisicoes(ambienteEnum, "<TECNOSPEED_TOKEN>");
        }

        protected TomadorDTo PopularTomadorDTo(DadosTomadorTecnoSpeed dadosTomadorTecnoSpeed)
        {
            return new TomadorDTo()
            {
                CpfCnpj = dadosTomadorTecnoSpeed.Tomador.NumeroCPFCNPJSemFormatacao,
                RazaoSocial = dadosTomadorTecnoSpeed.Tomador.Nome,
                Endereco = PopularEnderecoTomadorDTo(dadosTomadorTecnoSpeed),
                Email = dadosTomadorTecnoSpeed.Tomador.Email,
                InscricaoEstadual = dadosTomadorTecnoSpeed.Tomador.InscricaoEstadual,
                InscricaoMunicipal = dadosTomadorTecnoSpeed.Tomador.InscricaoMunicipal,
                InscricaoSuframa = dadosTomadorTecnoSpeed.Tomador.Suframa,
                NomeFantasia = dadosTomadorTecnoSpeed.Tomador.NomeFantasia,
                Telefone = PopularTelefoneDTo(dadosTomadorTecnoSpeed.Tomador),
                IndicadorInscricaoEstadual = dadosTomadorTecnoSpeed.Tomador.NumeroIndicadorInscricaoEstadual == 3 ? 9 : dadosTomadorTecnoSpeed.Tomador.NumeroIndicadorInscricaoEstadual
            };
        }

        protected TomadorDTo TratarRetornoCadastroTomador(RetornoDTo retorno)
        {
            // Only status 200 yields a DTO, deserialized from the string form of Dados. Statuses
            // 400 and 401 throw, and any other status returns null, so callers must handle a null
            // result.
            switch (retorno.StatusRetorno)
            {
                case StatusRetornoEnum._200:
                    return JsonConvert.DeserializeObject<TomadorDTo>(retorno.Dados.ToString());
                case StatusRetornoEnum._400:
                    // The bad-request body is parsed and turned into a message by
                    // TratarRetornoBadRequest, then thrown as a plain Exception.
                    throw new Exception(TratarRetornoBadRequest(JsonConvert.DeserializeObject<BadRequestRetornoDTo>(retorno.Dados.ToString())));
                case StatusRetornoEnum._401:
                    throw new Exception("Token inválido");
                default:
                    return null;
            }
        }

        protected string TratarRetornoBadRequest(BadRequestRetornoDTo dadosRetorno)
        {
            // Produces text shaped as "message : campos". It expects both Erro and Erro.Data to be
            // present in the parsed body.
            return $"{dadosRetorno.Erro.Mensagem} : {dadosRetorno.Erro.Data.Campos}";
        }

        private TelefoneDTo PopularTelefoneDTo(BD.Tabelas.Entidade tomador)
        {
            // The phone is taken from the tomador's mobile DDD and number fields.
            return new TelefoneDTo
            {
                Ddd = tomador.CelularDdd,
                Numero = tomador.Celular
            };
        }

        private EnderecoTomadorDTo PopularEnderecoTomadorDTo(DadosTomadorTecnoSpeed dadosTomadorTecnoSpeed)
        {
            return new EnderecoTomadorDTo()
            {
                Bairro = dadosTomadorTecnoSpeed.Tomador.Bairro,
                Cep = dadosTomadorTecnoSpeed.Tomador.CEP.Replace("-", ""),
                CodigoCidade = dadosTomadorTecnoSpeed.CodigoRais.ToString(),
                Estado = dadosTomadorTecnoSpeed.Estado,
                Logradouro = dadosTomadorTecnoSpeed.Tomador.Endereco,
                Numero = dadosTomadorTecnoSpeed.Tomador.NumeroEndereco.ToString(),
                TipoLogradouro = Enum.GetName(typeof(BD.Enumeradores.TipoLogradouroNFSe),  dadosTomadorTecnoSpeed.Tomador.TipoLogradouro),
                TipoBairro = Enum.GetName(typeof(BD.Enumeradores.TipoBairroNFSe), dadosTomadorTecnoSpeed.Tomador.TipoBairro),
                CodigoPais = dadosTomadorTecnoSpeed.CodigoPais,
                Complemento = dadosTomadorTecnoSpeed.Tomador.ComplementoEntrega,
                DescricaoCidade = dadosTomadorTecnoSpeed.DescricaoCidade,
                DescricaoPais = dadosTomadorTecnoSpeed.DescricaoPais
            };
        }
    }
}
