/*
 * Financial helpers that work on two stores. The repositories built from IRepositorioBase copy
 * invoices and create or update supplier/service links. The optional BancoContexto is used to
 * split a boleto PDF and store one page per receivable instalment. SalvarPdfBoletoBancoDados
 * checks the context, the lookup type and the company/branch financial settings, and stops at any
 * of them. It then picks the instalments, either from a receivable title or from an explicit id
 * list. It stores page i on the i-th instalment in code order, only when the page count equals the
 * instalment count. Errors during that step are swallowed and the PDF reader is always closed.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.NotaCompra;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using nMivorio.Utils;
using NotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.NotaFiscal;
using ConfiguracoesFinanceiro = Mivorio.Empresarial.BD.Tabelas.Finaceiro.ConfiguracoesFinanceiro;
using TituloReceber = Mivorio.Empresarial.BD.Tabelas.TituloReceber;
using TituloReceberParcela = Mivorio.Empresarial.BD.Tabelas.TituloReceberParcela;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class FinanceiroServico
    {
        #region Propriedades

        private readonly Repositorio.Financeiro.FinanceiroRepositorio _repositorioFinanceiro;
        /// <summary>
        /// Built from the same context. Used only to ask whether the invoice behind a receivable
        /// needs its PDF saved regardless of settings.
        /// </summary>
        private readonly FaturamentoServicoBusca _servicoBuscaFinanceiro;
        private readonly NotaCompraRepositorio _notaCompraRepositorio;
        /// <summary>
        /// May be null. The PDF-saving method then returns at once.
        /// </summary>
        private readonly BancoContexto _contexto;

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Loads an existing invoice and turns it into a fresh request. It clears the code,
        /// numbering, NFS-e fields, protocol and order link, and sets users and dates to the caller
        /// and now.
        /// </summary>
        private NotaFiscal ObterNovoLancamento(int codigoLancamento, int codigoUsuario)
        {
            var lancamento = _repositorioFinanceiro.ObterEntidade<NotaFiscal>(codigoLancamento);
            // With the key cleared, the copy carries none of the source invoice's identity.
            // NumeroDocumento, NFS-e number, lot and protocol are also blanked below.
            lancamento.Codigo = 0;
            lancamento.Status = EStatusLancamento.SOLICITADO;
            lancamento.CodigoUsuario = codigoUsuario;
            lancamento.CodigoUsuarioAtualizou = codigoUsuario;
            // Formatting as day/month/year and converting back leaves today's date with no time
            // part. DataSaida and DataCompetencia get the same value.
            lancamento.DataEmissao = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy"));
            lancamento.DataSaida = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy"));
            lancamento.DataCadastro = DateTime.Now;
            lancamento.DataAtualizacao = DateTime.Now;
            lancamento.CodigoOrigemDados = 1;
            lancamento.DataCompetencia = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy"));
            lancamento.HoraSaida = DateTime.Now;
            lancamento.NumeroDocumento = null;
            lancamento.NumeroNFSe = null;
            lancamento.NumeroLote = null;
            lancamento.Protocolo = null;
            lancamento.StatusNfse = 0;
            lancamento.CodigoPedido = null;

            return lancamento;
        }

        /// <summary>
        /// Builds the supplier/service link record. CodigoItem is the next item number for that
        /// supplier, and both descriptions are read by code from the entity and material tables.
        /// </summary>
        private ServicoFornecedor ObterServicoFornecedor(int codigoFornecedor, int codigoMaterialVinculado,
            int? codigoNaturezaVinculada, string codigoMateriaArquivoTxt, int codigoUsuario)
        {
            var servicoFornecedor = new ServicoFornecedor
            {
                CodigoFornecedor = codigoFornecedor,
                CodigoItem = _notaCompraRepositorio.ObterValorProximoItem(codigoFornecedor),
                CodigoServico = codigoMaterialVinculado,
                CodigoServicoFornecedor =
                    !string.IsNullOrEmpty(codigoMateriaArquivoTxt)
                        ?
                        Convert.ToInt32(codigoMateriaArquivoTxt.RemoverCaracteresEspeciais())
                        : null,
                DescricaoFornecedor =
                    _notaCompraRepositorio.ObterEntidade<Entities.Entidades.Entidade>(
                        $"CD_ENTIDADE = {codigoFornecedor}").Nome,
                DescricaoServico =
                    _notaCompraRepositorio.ObterEntidade<Entities.Materiais.Material>(
                        $"CD_MATERIAL = {codigoMaterialVinculado}")
                        .Descricao,
                CodigoUsuario = codigoUsuario,
                CodigoUsuarioAtualizou = codigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                CodigoNatureza = codigoNaturezaVinculada
            };

            return servicoFornecedor;
        }

        #endregion

        /// <summary>
        /// The context is optional. Without it the invoice copy and service link methods still
        /// work, but boleto storage is skipped.
        /// </summary>
        public FinanceiroServico(IRepositorioBase repositorioBase, BancoContexto contexto = null)
        {
            _repositorioFinanceiro = new Repositorio.Financeiro.FinanceiroRepositorio(repositorioBase);
            _notaCompraRepositorio = new NotaCompraRepositorio(repositorioBase);
            _contexto = contexto;
            _servicoBuscaFinanceiro = new FaturamentoServicoBusca(_contexto);
        }

        public void InserirCopiaLancamento(int codigoLancamento, int codigoUsuario)
        {
            _repositorioFinanceiro.InserirCopiaLancamento(ObterNovoLancamento(codigoLancamento, codigoUsuario));
        }

        /// <summary>
        /// Upserts the link between a material and a supplier. A zero result from the lookup means
        /// no link exists, so a new record is built and inserted.
        /// </summary>
        public void InserirServicoVinculado(int codigoMaterialVinculado, int? codigoNaturezaVinculada,
            int codigoFornecedor, string codigoMateriaArquivoTxt, int codigoUsuario)
        {
            if (
                _notaCompraRepositorio.ObterCodigoFornecedorVinculado(codigoMaterialVinculado, codigoFornecedor,
                    codigoMateriaArquivoTxt) == 0)
            {
                _notaCompraRepositorio.InserirServicoVinculado(ObterServicoFornecedor(codigoFornecedor,
                    codigoMaterialVinculado, codigoNaturezaVinculada, codigoMateriaArquivoTxt, codigoUsuario));
            }
            else
            {
                // For an existing link the nature is only touched when one was supplied. A null
                // codigoNaturezaVinculada keeps the stored nature.
                _notaCompraRepositorio.AtualizarServicoVinculado(codigoMaterialVinculado, codigoFornecedor,
                    codigoMateriaArquivoTxt);

                if (codigoNaturezaVinculada != null)
                {
                    _notaCompraRepositorio.AtualizarNaturezaVinculada(codigoNaturezaVinculada.Value,
                        codigoFornecedor, codigoMaterialVinculado);
                }

            }
        }

        /// <summary>
        /// Splits the boleto PDF at dadosBoleto.CaminhoPdf into single pages and writes each page
        /// into PdfBoleto of one receivable instalment.
        /// </summary>
        public void SalvarPdfBoletoBancoDados(Entities.Financeiro.DadosBoleto dadosBoleto)
            {
            if (_contexto is null)
            {
                return;
            }

            //Não prossegue, foi solicitado pela loja, por não ter opção de escolher se salva ou não o PDF no banco
            if (dadosBoleto.TipoCodigoBuscaParcela is TipoCodigoBuscaParcela.Ignorar)
            {
                return;
            }

            // Uses the first settings row of the boleto's company and branch. With no row, the
            // method stops at the check below.
            var configuracoesFinanceiro = _contexto.BuscarTodosRegistros<ConfiguracoesFinanceiro>(x => x.CodigoEmpresa == dadosBoleto.CodigoEmpresa && x.CodigoFilial == dadosBoleto.CodigoFilial ).FirstOrDefault();

            // Found even when no explicit id list is sent. With no receivable found, the invoice
            // code passed to the next check is 0.
            var tituloAReceber = ObterContaAReceberConformeOrigemPagamento(dadosBoleto.CodigoLancamento, dadosBoleto.TipoCodigoBuscaParcela);

            var ehPedidoMercos = _servicoBuscaFinanceiro.NotaFiscalDePedidoMercos(tituloAReceber?.CodigoNotaFaturamento ?? 0);

            // Continues when the settings allow saving PDFs or when the invoice check says this
            // invoice always needs it.
            if (configuracoesFinanceiro == null || (!configuracoesFinanceiro.SalvarPdfBoleto && !ehPedidoMercos))
            {
                //Não prossegue, pois não é para salvar boleto no banco
                return;
            }

            PdfReader pdfReader = null;

            try
            {
                List<TituloReceberParcela> parcelasAReceber;
                // Without an id list every instalment of the receivable is used. With a list only
                // those ids are used and the receivable found above is ignored.
                if (dadosBoleto.listaIdsParcelas == null)
                {
                    if (tituloAReceber == null)
                    {
                        return;
                    }

                    //Se não foi enviada uma lista de ID de parcelas a Receber
                    //busca por todas as parcelas do Titulo a Receber encontrado acima
                    parcelasAReceber = ObterParcelasContasAReceber(tituloAReceber, dadosBoleto.listaIdsParcelas);

                    if (parcelasAReceber is null || parcelasAReceber.Count == 0)
                    {
                        return;
                    }
                }
                else
                {
                    parcelasAReceber = ObterParcelasContasAReceber(null, dadosBoleto.listaIdsParcelas);

                    if (parcelasAReceber is null || parcelasAReceber.Count == 0)
                    {
                        return;
                    }
                }

                // This reader only counts pages. ExtractPage opens the file again for each page.
                pdfReader = new PdfReader(dadosBoleto.CaminhoPdf);
                int totalFaturasBoleto = pdfReader.NumberOfPages;

                // Pages and instalments must match one to one. For example 3 pages and 2
                // instalments store nothing.
                if (totalFaturasBoleto != parcelasAReceber.Count)
                {
                    return;
                }

                for (int i = 1; i <= pdfReader.NumberOfPages; i++)
                {
                    // The list is sorted by code, then instalment number. Taking the first and
                    // removing it after use pairs page 1 with the lowest code, page 2 with the
                    // next, and so on.
                    var tituloAReceberParcela = parcelasAReceber.FirstOrDefault();

                    if(tituloAReceberParcela != null)
                    {
                        // Extrai a página atual do PDF
                        byte[] paginaPdf = ExtractPage(dadosBoleto.CaminhoPdf, i);

                        // Salva a página no banco de dados
                        tituloAReceberParcela.PdfBoleto = paginaPdf;

                        // Each instalment is written as soon as its page is set. An exception
                        // midway leaves earlier pages stored and the rest unsaved, because the
                        // catch below discards it.
                        _contexto.Atualizar(tituloAReceberParcela);

                        // Remover a parcela utilizada
                        parcelasAReceber.Remove(tituloAReceberParcela);
                    }
                }
            }
            catch
            {
                //ignorado
            }
            finally
            {
                // Runs on every exit, including the early returns inside the try, where the reader
                // is still null.
                pdfReader?.Close();
            }
        }

        /// <summary>
        /// Returns all instalments of the given title, or else the instalments whose codes are in
        /// the list, or null when both are null. Results are ordered by code, then instalment
        /// number, which fixes the page pairing in the caller.
        /// </summary>
        private List<TituloReceberParcela> ObterParcelasContasAReceber(TituloReceber tituloAReceber, IEnumerable<int> listaIdContasReceberParcelas)
        {
            if (tituloAReceber != null)
            {
                //Todas as Parcelas do titulo a Receber
                return _contexto.BuscarTodosRegistros<TituloReceberParcela>(x => x.CodigoTituloReceber == tituloAReceber.Codigo)
                    .OrderBy(x => x.Codigo)
                    .ThenBy(x => x.NumeroParcela)
                    .ToList();
            }
            else if (listaIdContasReceberParcelas != null)
            {
                //Na chamada do método foi passado todas as conta a receber parcelas que foram baixadas            
                return _contexto.BuscarTodosRegistros<TituloReceberParcela>(x => listaIdContasReceberParcelas.Contains(x.Codigo))
                    .OrderBy(x => x.Codigo)
                    .ThenBy(x => x.NumeroParcela)
                    .ToList();
            }

            return null;
        }

        /// <summary>
        /// Searches by invoice code or other-notes code depending on the origin, then falls back to
        /// treating the code as the receivable's own code. With origin Ignorar only the fallback runs.
        /// </summary>
        private TituloReceber ObterContaAReceberConformeOrigemPagamento(int codigo, TipoCodigoBuscaParcela origem)
        {
            TituloReceber titulo = null;

            if(origem == TipoCodigoBuscaParcela.NotaFaturamento)
                titulo = _contexto.BuscarTodosRegistros<TituloReceber>(x => x.CodigoNotaFaturamento == codigo).FirstOrDefault();

            if(origem == TipoCodigoBuscaParcela.OutrasNotas)
                titulo = _contexto.BuscarTodosRegistros<TituloReceber>(x => x.CodigoOutrasNotas == codigo).FirstOrDefault();

            //Ultima tentativa se não encontrou o titulo, basta buscar direto o codigo informado
            if (titulo == null)
                titulo = _contexto.BuscarTodosRegistros<TituloReceber>(x => x.Codigo == codigo).FirstOrDefault();

            return titulo;
        }

        /// <summary>
        /// Copies one page, numbered from 1, into a new single-page PDF of the same rotated size
        /// and returns its bytes. The page is imported as a template at the origin.
        /// </summary>
        private byte[] ExtractPage(string pdfPath, int pageNumber)
        {
            using (MemoryStream outputStream = new MemoryStream())
            {
                PdfReader reader = null;
                try
                {
                    reader = new PdfReader(pdfPath);
                    Document document = new Document(reader.GetPageSizeWithRotation(pageNumber));
                    PdfWriter writer = PdfWriter.GetInstance(document, outputStream);
                    document.Open();

                    PdfContentByte cb = writer.DirectContent;
                    PdfImportedPage page = writer.GetImportedPage(reader, pageNumber);

                    cb.AddTemplate(page, 0, 0);

                    // The document is closed before reading the stream so the writer has flushed
                    // the finished PDF into it.
                    document.Close();
                }
                finally
                {
                    reader?.Close();
                }

                return outputStream.ToArray();
            }
        }

        /// <summary>
        /// Writes the stored PDF of one instalment to a BoletoSalvoEmBanco folder beside
        /// caminhoBase, as Boleto_{codigo}_Parcela_{numeroParcela}.pdf. The folder is created if
        /// missing, and the result is reported on the console.
        /// </summary>
        private void TestarBoletoSalvo(int codigo, int numeroParcela, string caminhoBase)
        {
            string caminho = Path.Combine(Path.GetDirectoryName(caminhoBase), "BoletoSalvoEmBanco");
            if (!Directory.Exists(caminho))
            {
                Directory.CreateDirectory(caminho);
            }

            byte[] pdfBytes = GetPdfFromDatabase(codigo);
            if (pdfBytes != null)
            {
                string outputPath = Path.Combine(caminho, $"Boleto_{codigo}_Parcela_{numeroParcela}.pdf");
                File.WriteAllBytes(outputPath, pdfBytes);

                Console.WriteLine($"Boleto salvo em: {outputPath}");
            }
            else
            {
                Console.WriteLine("Boleto não encontrado no banco de dados.");
            }
        }

        /// <summary>
        /// Returns null when no instalment has this code or when its PdfBoleto is empty.
        /// </summary>
        private byte[] GetPdfFromDatabase(int codigo)
        {
            var parcelaTitulo = _contexto.BuscarTodosRegistros<TituloReceberParcela>(x => x.Codigo == codigo).FirstOrDefault();

            return parcelaTitulo?.PdfBoleto;
        }
    }
}
