/*
 * Drives an electronic service invoice through the remote _apiNotaFacil: register or update it,
 * emit it, poll its status, cancel it and delete it. Each public method is keyed by the local
 * codigoLancamento and reads or writes the NFSe record through _nfseRepositorio.
 * CadastrarNotaFiscal stores the remote id on the record, and the other operations depend on that
 * id, so it has to run first. Requests and responses are also dumped to text files under the
 * working directory, and the JSON column of the record is overwritten with the latest payload.
 */
namespace Mivorio.Empresarial.Negocios.Integracoes.NotaFacil
{
    using Mivorio.Empresarial.DBO;
    using Mivorio.Empresarial.Entities.Configuracoes;
    using System;
    using System.IO;
    using System.Linq;
    using Ninject;
    using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal;
    using Newtonsoft.Json;
    using Mivorio.Empresarial.Utilitarios.Recursos;
    using Mivorio.Empresarial.Negocios.Faturamento;
    using Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao;
    using Entidades = Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades;
    
    public class NotaFiscalEmissaoServico : NotaFacilServicoBase
    {
        /// <summary>
        /// Settable so file I/O can be swapped; GravarArquivo does all its reading, deleting and
        /// writing through it.
        /// </summary>
        public ILeitorArquivo LeitorArquivo { get; set; } = new LeitorArquivoTexto();

        private readonly NfseTransmissaoServico _nfseTransmissaoServico;

        /// <summary>
        /// Files go to an NFSe folder under the current working directory, for example
        /// "&lt;cwd&gt;\NFSe\NotaFacilEnvio.txt".
        /// </summary>
        private string _localArquivo = Directory.GetCurrentDirectory() + @"\NFSe";
        /// <summary>
        /// Shared between GravarArquivo and its two helpers; it holds the path of whichever file
        /// was written last.
        /// </summary>
        private string _caminhoArquivo = "";

        public NotaFiscalEmissaoServico(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, ConfiguracaoNfse configuracao) : base(repositorioBase, codigoEmpresa, codigoFilial)
        {
            // Assigns the configuration held by the base class, which supplies IdEmpresaNotaFacil
            // for every API call.
            _configuracaoNfse = configuracao;
            _nfseTransmissaoServico = new NfseTransmissaoServico(repositorioBase, codigoEmpresa, codigoFilial, null);
        }

        /// <summary>
        /// The update is sent with the remote id of the existing invoice and the company id from
        /// the configuration.
        /// </summary>
        private NotaFiscalRetorno AtualizarNotaFiscalApi(NotaFiscalEnvio notaEnvio, int codigoLancamentoNotaFacil) => _apiNotaFacil.AtualizarNotaFiscal(notaEnvio, codigoLancamentoNotaFacil, _configuracaoNfse.IdEmpresaNotaFacil);

        /// <summary>
        /// The remote id is stored as text; a null id becomes an empty string, which is how
        /// DeletarNotaFiscal clears the link.
        /// </summary>
        private void AtualizarCodigoNotaFacilLancamento(int codigoLancamento, int? codigoLancamentoNotaFacil) => _nfseRepositorio.AtualizarCodigoNotaFacilLancamento(codigoLancamento, _codigoEmpresa, _codigoFilial, codigoLancamentoNotaFacil.ToString());

        private void AtualizarJsonNfse(int codigoLancamento, string json) => _nfseRepositorio.AtualizarJsonLancamento(codigoLancamento, _codigoEmpresa, _codigoFilial, json);

        private void AtualizarDadosBancoNotaFiscal(NotaFiscalEmissaoRetorno retorno, string numeroLote, string numero, int codigoLancamento) => _nfseRepositorio.AtualizarNotaFiscal(retorno, numeroLote, numero, codigoLancamento, _codigoEmpresa, _codigoFilial);

        private NotaFiscalEmissaoRetorno BuscarNotaPorId(int codigoLancamentoNotaFacil)
        {
            // Only status entries whose Tipo is one of these values produce an error message.
            string[] rejeicoes = { "REJEITADO", "ERRO DE PROCESSAMENTO" };

            NotaFiscalEmissaoRetorno nota = null;
            var count = 0;
            // Waits 15 seconds before each query. It stops on either authorised status, on
            // Nfs_ErroAoEmitirNaPrefeitura, or after the fourth query: count reaches 4, so count
            // <= 3 fails. That is at most about 60 seconds of waiting.
            do
            {
                System.Threading.Thread.Sleep(15000);
                nota = _apiNotaFacil.BuscarNotaPorId(codigoLancamentoNotaFacil, _configuracaoNfse.IdEmpresaNotaFacil);
                count++;
            } while (nota.DadosRetorno.Status != Entidades.NotaFiscal.Enum.StatusRetorno.AutorizadoSefaz && nota.DadosRetorno.Status != Entidades.NotaFiscal.Enum.StatusRetorno.Nfs_AutorizadaNaPrefeitura
            && (nota.DadosRetorno.Status != Entidades.NotaFiscal.Enum.StatusRetorno.Nfs_ErroAoEmitirNaPrefeitura && count <= 3));
            // When the wait runs out, the note is returned whatever status it ended in.
            if (nota.Sucesso == true)
            {
                if (nota.DadosRetorno.Status == Entidades.NotaFiscal.Enum.StatusRetorno.Nfs_ErroAoEmitirNaPrefeitura || nota.DadosRetorno.Status == Entidades.NotaFiscal.Enum.StatusRetorno.Nfs_Erro ||
                    nota.DadosRetorno.Status == Entidades.NotaFiscal.Enum.StatusRetorno.Nfs_ErroLogicoPrefeitura)
                {
                    // Only the first three status entries are searched, and the Observacao of the
                    // first rejection becomes the exception message.
                    if (nota.DadosRetorno.StatusNota.Take(3).FirstOrDefault(x => rejeicoes.Contains(x.Tipo)) != null)
                        throw new Entidades.ApiNotaFacilExcecao(nota.DadosRetorno.StatusNota.Take(3).First(x => rejeicoes.Contains(x.Tipo)).Observacao);
                }
            }

            return nota;
        }

        public void CadastrarNotaFiscal(int codigoLancamento)
        {
            // Only Notas[0] is used afterwards, both for the remote id and for the lancamento
            // code.
            var notaServico = _nfseTransmissaoServico.GerarTransmissao(codigoLancamento);

            var notaEnvio = MontarNotaFiscal(notaServico);
            // The request is saved both to a file and to the record before it is sent, so it is
            // kept even if the call fails.
            GravarArquivo(JsonConvert.SerializeObject(notaEnvio, Formatting.Indented), "NotaFacilEnvio");
            AtualizarJsonNfse(codigoLancamento, JsonConvert.SerializeObject(notaEnvio, Formatting.Indented));

            // With no remote id yet, the invoice is created; otherwise the existing remote invoice
            // is updated.
            if (notaServico.Notas[0].CodigoLancamentoNotaFacil == null)
            {
                var retornoNotaFacil = _apiNotaFacil.CadastrarNota(notaEnvio, _configuracaoNfse.IdEmpresaNotaFacil);

                if (!retornoNotaFacil.Sucesso)
                {
                    throw new Entidades.ApiNotaFacilExcecao(retornoNotaFacil.DadosRetorno?.Mensagem ?? retornoNotaFacil.Mensagem);
                }
                GravarArquivo(JsonConvert.SerializeObject(retornoNotaFacil, Formatting.Indented), "NotaFacilRetorno");
                // Links the local record to the id the API assigned, and later calls depend on
                // that link.
                AtualizarCodigoNotaFacilLancamento(notaServico.Notas[0].CodigoLancamento, retornoNotaFacil.DadosRetorno.Id);

                // Replaces the request JSON saved earlier with the response.
                AtualizarJsonNfse(codigoLancamento, JsonConvert.SerializeObject(retornoNotaFacil, Formatting.Indented));
            }
            else
            {
                var notaFacilAtualizacao = AtualizarNotaFiscalApi(notaEnvio, (int)notaServico.Notas[0].CodigoLancamentoNotaFacil);

                if (!notaFacilAtualizacao.Sucesso)
                {
                    throw new Entidades.ApiNotaFacilExcecao(notaFacilAtualizacao.DadosRetorno?.Mensagem ?? notaFacilAtualizacao.Mensagem);
                }
                GravarArquivo(JsonConvert.SerializeObject(notaFacilAtualizacao, Formatting.Indented), "NotaFacilRetorno");
                AtualizarJsonNfse(codigoLancamento, JsonConvert.SerializeObject(notaFacilAtualizacao, Formatting.Indented));
            }
        }

        public void EmitirNotaFiscal(int codigoLancamento)
        {
            var nfse = _nfseRepositorio.BuscarNfse(codigoLancamento, _codigoEmpresa, _codigoFilial);

            // The method does nothing if the invoice was never registered remotely.
            if (nfse.CodigoLancamentoNotaFacil == null) return;

            // The emission call takes an array of ids; here it holds the single remote id, as
            // text.
            var retorno = _apiNotaFacil.EmitirNota(new NotaFiscalEmissao() { Ids = new[] { nfse.CodigoLancamentoNotaFacil.Value.ToString() } }, _configuracaoNfse.IdEmpresaNotaFacil);

            if (!retorno.Sucesso)
            {
                throw new Entidades.ApiNotaFacilExcecao(retorno.Mensagem);
            }

            // The emission result is not final, so the method polls until a final status is
            // reached or the attempts run out, then writes the outcome to the database.
            var notaNotaFacil = BuscarNotaPorId(nfse.CodigoLancamentoNotaFacil.Value);
            AtualizarDadosBancoNotaFiscal(notaNotaFacil, nfse.NumeroLote, nfse.NumeroRps, nfse.CodigoLancamento);
        }

        public void ConsultarNotaFiscal(int codigoLancamento)
        {
            var nfse = _nfseRepositorio.BuscarNfse(codigoLancamento, _codigoEmpresa, _codigoFilial);
            // Polls the remote invoice the same way emission does and saves its current state.
            var notaNotFacil = BuscarNotaPorId(nfse.CodigoLancamentoNotaFacil.Value);
            AtualizarDadosBancoNotaFiscal(notaNotFacil, nfse.NumeroLote, nfse.NumeroRps, codigoLancamento);
        }

        public void CancelarNotaFiscal(int codigoLancamento)
        {
            var nfse = _nfseRepositorio.BuscarNfse(codigoLancamento, _codigoEmpresa, _codigoFilial);

            var retorno = _apiNotaFacil.CancelarNota(new NotaFiscalCancelamento() {
                Ids = new[] { nfse.CodigoLancamentoNotaFacil.ToString() },
                MotivoCancelamento = _nfseRepositorio.BuscarNotaCancelamento(codigoLancamento).MotivoCancelamento ?? $"Erro ao Transmitir Nota Fiscal"
            }, _configuracaoNfse.IdEmpresaNotaFacil);
            if (!retorno.Sucesso)
            {
                throw new Entidades.ApiNotaFacilExcecao(retorno.DadosCancelamentoRetorno?.Mensagem ?? retorno.Mensagem);
            }

            // Polls after cancelling so the database reflects the status the API reports.
            var notaNotaFacil = BuscarNotaPorId(nfse.CodigoLancamentoNotaFacil.Value);
            AtualizarDadosBancoNotaFiscal(notaNotaFacil, nfse.NumeroLote, nfse.NumeroRps, codigoLancamento);
        }

        public void DeletarNotaFiscal(int codigoLancamento)
        {
            var nfse = _nfseRepositorio.BuscarNfse(codigoLancamento, _codigoEmpresa, _codigoFilial);
            // Records that are missing or were never registered remotely are skipped without
            // error.
            if (nfse?.CodigoLancamentoNotaFacil == null) return;

            var retorno = _apiNotaFacil.DeletarNotaFiscal(nfse.CodigoLancamentoNotaFacil.Value, _configuracaoNfse.IdEmpresaNotaFacil);
            if (!retorno.Sucesso)
            {
                throw new Entidades.ApiNotaFacilExcecao(retorno.DeleteRetorno.MensagemRetorno);
            }

            // Clears the stored remote id, so a later CadastrarNotaFiscal creates a new remote
            // invoice.
            AtualizarCodigoNotaFacilLancamento(codigoLancamento, null);
        }

        private void VerificarExistenciaArquivo()
        {
            if (LeitorArquivo.VerificarExistencia(_caminhoArquivo))
                LeitorArquivo.Excluir(_caminhoArquivo);
        }

        private void GerarNovoArquivo(string retorno)
        {
            using (IGravadorArquivo gravador = LeitorArquivo.CriarArquivo(_caminhoArquivo))
            {
                gravador.GravarLinha(retorno);
            }
        }

        /// <summary>
        /// Sets the shared path first, then deletes any previous file, so each name holds only the
        /// latest content.
        /// </summary>
        private void GravarArquivo(string retorno, string nomeArquivo)
        {
            _caminhoArquivo = $@"{_localArquivo}\{nomeArquivo}.txt";
            VerificarExistenciaArquivo();
            GerarNovoArquivo(retorno);
        }
    }
}
