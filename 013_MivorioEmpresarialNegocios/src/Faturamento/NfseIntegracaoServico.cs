/*
 * Sends NFS-e emission, cancellation and lot-query requests through ApiNfse and writes the results
 * back to the note records. Request payloads are built from NfseTransmissaoServico and
 * NfseRepositorio, using the company and branch configuration loaded once in the constructor.
 * Every API response goes through AtualizarNota, which stores the returned data first and then
 * throws ApiRetornoExcecao if the API sent any messages. Request, response and error XML are
 * written to NFSe/Lotes under the application's base directory, with one file per provider
 * document and lot number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.IntegracaoNfse;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Cancelamento;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Retorno.Emissao;
using Mivorio.Empresarial.IntegracaoNfse.Enums;
using Mivorio.Empresarial.IntegracaoNfse.Excecoes;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Mapper;
using Rps = Mivorio.Empresarial.IntegracaoNfse.Entidades.Retorno.Emissao.Rps;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class NfseIntegracaoServico
    {
        private readonly ApiNfse _api;
        private readonly Int32 _codigoEmpresa;
        private readonly Int32 _codigoFilial;
        private readonly NfseRepositorio _repositorioNfse;
        private readonly ConfiguracaoNfse _configuracao;
        private readonly X509Certificate2 _certificado;
        private readonly NfseTransmissaoServico _nfseTransmissaoServico;

        public NfseIntegracaoServico(IRepositorioBase repositorioBase, Int32 codigoEmpresa, Int32 codigoFilial, X509Certificate2 certificado)
        {
            _api = new ApiNfse();
            _repositorioNfse = new NfseRepositorio(repositorioBase);
            _nfseTransmissaoServico = new NfseTransmissaoServico(repositorioBase, codigoEmpresa, codigoFilial, certificado);

            _configuracao = _repositorioNfse.BuscarConfiguracao(codigoEmpresa, codigoFilial);

            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _certificado = certificado;
        }

        /// <summary>
        /// Maps the returned RPS onto a new NotaFiscal keyed by the launch code. For a cancelled
        /// RPS it stamps the current time and copies the response XML into the cancellation
        /// response field.
        /// </summary>
        public NotaFiscal GerarAtualizacaoNota(Rps retornoNota, Int32 codigoLancamento)
        {
            var notaAtualizacao = Mapeador.Mapear<NotaFiscal, Rps>(retornoNota, null);

            notaAtualizacao.Codigo = codigoLancamento;
            notaAtualizacao.StatusNfse = MapearStatusRpsParaNota(retornoNota.StatusNfse, retornoNota.Cancelado);

            if (retornoNota.Cancelado)
            {
                notaAtualizacao.DataCancelamentoNfse = DateTime.Now;
                notaAtualizacao.XmlRepostaCancelamento = notaAtualizacao.XmlResposta;
            }

            return notaAtualizacao;
        }

        /// <summary>
        /// Returns true only when the first returned RPS is still Processando, which is the
        /// condition EmitirComConsulta uses to decide whether to query afterwards.
        /// </summary>
        public Boolean Emitir(Int32 codigoLancamento)
        {
            var nota = _nfseTransmissaoServico.GerarTransmissao(codigoLancamento);

            try
            {
                var retornoApi = _api.Emitir(nota).Dados;

                // This call can itself throw ApiRetornoExcecao when the response has messages; the
                // catch below then writes the error text in place of the request XML.
                AtualizarNota(retornoApi, codigoLancamento);

                if (retornoApi.Rps.FirstOrDefault().XmlRequisicao != null)
                {
                    GravarXml(Encoding.UTF8.GetString(retornoApi.Rps.FirstOrDefault().XmlRequisicao), nota.Prestador.CpfCnpj, nota.NumeroLote);
                }

                return retornoApi.Rps.FirstOrDefault().StatusNfse == StatusNfseApi.Processando;
            }
            catch (ApiRetornoExcecao retorno)
            {
                // The error text goes to the same file name as the request XML, so it overwrites
                // that file before the exception is rethrown.
                GravarXml(retorno.RetornoErro, nota.Prestador.CpfCnpj, nota.NumeroLote);
                throw;
            }
        }

        public void Cancelar(Int32 codigoLancamento)
        {
            var retornoApi = _api.Cancelar(GerarCancelamento(codigoLancamento)).Dados;

            AtualizarNota(retornoApi, codigoLancamento);
        }

        public void ConsultarLote(Int32 codigoLancamento)
        {
            var consulta = GerarConsulta(codigoLancamento);

            try
            {
                var retornoApi = _api.Consultar(consulta).Dados;

                AtualizarNota(retornoApi, codigoLancamento);

                // A null response becomes an empty string, and GravarXml writes nothing for blank
                // text.
                GravarXml(Encoding.UTF8.GetString(retornoApi.Rps.FirstOrDefault().XmlResposta ?? new Byte[0]), consulta.Prestador.CpfCnpj, consulta.NumeroLote.ToString());
            }
            catch (ApiRetornoExcecao retorno)
            {
                GravarXml(retorno.RetornoErro, consulta.Prestador.CpfCnpj, consulta.NumeroLote.ToString());
                throw;
            }
        }

        public void EmitirComConsulta(Int32 codigoLancamento)
        {
            var emitido = Emitir(codigoLancamento);

            if (emitido)
            {
                // The thread is blocked for 15 seconds before the lot query, so the whole call
                // takes at least that long whenever the emission is still processing.
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(15));

                ConsultarLote(codigoLancamento);
            }
        }

        private void AtualizarNota(IntegracaoNfse.Entidades.Retorno.Emissao.Retorno retornoApi, Int32 codigoLancamento)
        {
            // The returned data is saved before the messages are checked, so an API error still
            // leaves the returned status on the note.
            retornoApi.Rps.ForEach(x => _repositorioNfse.AtualizaDadosNfse(GerarAtualizacaoNota(retornoApi.Rps.FirstOrDefault(), codigoLancamento), codigoLancamento));

            if (retornoApi.Mensagens.Any())
            {
                throw new ApiRetornoExcecao(TratarMensagemRetornoErro(retornoApi.Mensagens), Encoding.UTF8.GetString(retornoApi.Rps.FirstOrDefault().XmlRequisicao ?? new Byte[0]));
            }
        }

        private StatusNfse MapearStatusRpsParaNota(StatusNfseApi status, Boolean cancelado)
        {
            if (cancelado)
                return StatusNfse.Cancelado;

            // An API status whose text is "4" maps to Processado; every other status is matched to
            // a StatusNfse member with the same name.
            if (status.ToString() == "4")
                return StatusNfse.Processado;

            return (StatusNfse)Enum.Parse(typeof(StatusNfse), Enum.GetNames(typeof(StatusNfse)).FirstOrDefault(x => x == status.ToString()));
        }

        /// <summary>
        /// Writes one labelled line for each non-empty code, text and correction of every message,
        /// in that order.
        /// </summary>
        private String TratarMensagemRetornoErro(List<Mensagem> mensagens)
        {
            var mensagem = new StringBuilder();
            foreach (var erro in mensagens)
            {
                if (!String.IsNullOrEmpty(erro.Codigo))
                    mensagem.AppendLine("Código: " + erro.Codigo);

                if (!String.IsNullOrEmpty(erro.Texto))
                    mensagem.AppendLine("Erro: " + erro.Texto);

                if (!String.IsNullOrEmpty(erro.Correcao))
                    mensagem.AppendLine("Correção: " + erro.Correcao);
            }

            return mensagem.ToString();
        }

        private NotaCancelamento GerarCancelamento(Int32 codigoLancamento)
        {
            var notaCancelamento = _repositorioNfse.BuscarNotaCancelamento(codigoLancamento);
            var nota = _nfseTransmissaoServico.GerarTransmissao(codigoLancamento);

            // The transmission payload is mapped onto the cancellation record read from the
            // repository, so both sources feed the request.
            return Mapeador.Mapear<NotaCancelamento, NotasTransmissao>(nota, notaCancelamento);
        }

        private void GravarXml(String xml, String cnpjCpf, String numero)
        {
            // Blank or whitespace-only text is skipped, so no empty file is created.
            if (!String.IsNullOrWhiteSpace(xml))
            {
                if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NFSe", "Lotes")))
                {
                    Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NFSe", "Lotes"));
                }

                //ATENÇÃO: O NOME DO ARQUIVO DEVE SER 'rps_'+ cnpj + '_' + numeroLote.ToString() + '_.xml'

                using (var writer = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NFSe", "Lotes", "rps_" + cnpjCpf.RemoverFormatacaoCnpjCpf() + "_" + numero + "_.xml")))
                {
                    writer.Write(xml);
                }
            }
        }

        private IntegracaoNfse.Entidades.ConsultarRps GerarConsulta(Int32 codigoLancamento)
        {
            var consulta = _repositorioNfse.BuscarRps(codigoLancamento);
            consulta.IdentificacaoRps = _repositorioNfse.BuscarIndentificacaoRps(codigoLancamento);
            // The certificate is exported as a PFX protected by the RPS record's SenhaCertificado
            // and sent as Base64.
            consulta.Certificado = Convert.ToBase64String(_certificado.Export(X509ContentType.Pfx, consulta.SenhaCertificado));
            consulta.Prestador = _repositorioNfse.BuscarEntidadePrestador(_codigoEmpresa, _codigoFilial);
            consulta.Homologacao = _configuracao.Ambiente == AmbienteNfse.Homologacao;
            // The city code sent with the query is taken from the provider's municipality, not
            // from the configuration.
            consulta.CodigoIbgeCidade = consulta.Prestador.CodigoMunicipio.ToString();
            consulta.Senha = _configuracao.Senha;

            return consulta;
        }
    }
}
