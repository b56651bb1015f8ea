/*
 * Imports purchase-order text files and also creates chart-of-accounts entries, cost-split records
 * for imported titles, and commission lookups, all through one database context. The import reads
 * every line, takes its type from the text before the first ';', and builds a segment object for
 * A, B, C or D lines. Each D line is attached to the most recent C line, and the list is then
 * saved in file order. Saving relies on that order: the last A line sets the supplier and the last
 * B line sets the material for the C/D groups that follow.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Dtos;
using Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Segmentos;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Negocios.Contabilidade;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Importacoes
{
    public class ImportarDadosServico
    {
        #region Propriedades
        /// <summary>
        /// Shared with BuscaFinanceiroServico, so title lookups and the inserts made here go
        /// through the same context instance.
        /// </summary>
        private readonly BancoContexto _contexto;
        private readonly BuscaFinanceiroServico _buscaFinanceiroServico;
        private readonly ModeloRateioServico _modeloRateioServico;
        private readonly int _codigoUsuario;
        #endregion

        #region Construtor
        /// <summary>
        /// The user code is stamped as creator and updater on every record this class inserts.
        /// </summary>
        public ImportarDadosServico(int codigoUsuario)
        {
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _buscaFinanceiroServico = new BuscaFinanceiroServico(_contexto);
            _modeloRateioServico = new ModeloRateioServico();
            _codigoUsuario = codigoUsuario;
        }
        #endregion
        #region Métodos Públicos
        /// <summary>
        /// Parsing and saving happen in one call, and nothing is saved until the whole file has
        /// parsed. An unknown line type throws before any insert.
        /// </summary>
        public void ImportarArquivoOrdemCompra(ImportarArquivoOrdemCompraDto dto, Action<int> reportarProgresso = null)
        {
            // The whole file is read into memory. A file of only blank lines passes the empty
            // check below, but it yields no segments and saves nothing.
            var linhas = System.IO.File.ReadAllLines(dto.CaminhoArquivo);

            if (linhas.Length == 0)
                throw new InvalidOperationException("Arquivo está vazio.");

            int totalProcessado = 0;


            // Keys must match the uppercased first field produced by ObterTipoSegmento.
            var mapeadorSegmentos = new Dictionary<string, Func<string, object>>
                {
                    { "A", SegmentoA.GerarSegmentoA },
                    { "B", SegmentoB.GerarSegmentoB },
                    { "C", SegmentoC.GerarSegmentoC },
                    { "D", SegmentoD.GerarSegmentoD }
                };

            var resultados = new List<object>();
            // Holds the open C/D group that later D lines are added to. It stays null until the
            // first C line.
            SegmentoCD cabecalhoAtual = null;

            foreach (var linha in linhas)
            {
                if (string.IsNullOrWhiteSpace(linha))
                    continue;

                string tipoSegmento = ObterTipoSegmento(linha);

                if (!mapeadorSegmentos.TryGetValue(tipoSegmento, out var gerador))
                    throw new InvalidOperationException("Tipo de linha desconhecido: " + tipoSegmento);

                // A generator may return null. That line is then neither stored nor counted toward
                // progress.
                object segmento = gerador(linha);

                // Associa itens ao último SegmentoC
                if (segmento != null)
                {
                    switch (segmento)
                    {
                        // Each C line starts a new group, so D lines after it belong to it until
                        // the next C line.
                        case SegmentoC cabecalho:
                            {
                                cabecalhoAtual = new SegmentoCD { Cabecalho = cabecalho };
                                resultados.Add(cabecalhoAtual);
                                break;
                            }
                        // A D line that appears before any C line falls to the default case and is
                        // stored alone, and SalvarDados then throws for it as an unsupported type.
                        case SegmentoD item when cabecalhoAtual != null:
                            {
                                cabecalhoAtual.Itens.Add(item);
                                break;
                            }
                        default:
                            {
                                resultados.Add(segmento);
                                break;
                            }
                    }

                    // Counts stored or attached segments, not file lines, so skipped blank lines
                    // and null segments do not advance the progress value.
                    totalProcessado++;
                    reportarProgresso?.Invoke(totalProcessado);
                }

            }

            SalvarDados(resultados, dto);
        }

        /// <summary>
        /// The new account is numbered one above the highest CodigoConta in the whole table, not
        /// only within this company. If that maximum is 340, the new account gets 341.
        /// </summary>
        public void GerarPlanoContabilCliente(string cnpj, string descricaoConta, int codigoEmpresa)
        {
            // The description is saved in this cleaned form, with accents removed and - . : , &
            // dropped.
            descricaoConta = UtilitarioTexto.RemoverAcentos(descricaoConta).Replace("-", "").Replace(".", "").Replace(":", "").Replace(",", "").Replace("&", "");
            string abreviacaoConta = "";

            // The abbreviation is the first character of each space-separated word. For example,
            // "Casa Nova Ltda." becomes "Casa Nova Ltda" and then "CNL".
            descricaoConta.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(x => { abreviacaoConta += x.Substring(0, 1); });

            // The classification comes from the first configuration row of the given company.
            var classificacaoConta = (from x in _contexto.BuscarTodosRegistros<PlanoContaConfiguracao>(x => x.CodigoEmpresa == codigoEmpresa)select x).FirstOrDefault().ClassificacaoCliente;

            var ultimoCodigoConta = (from x in _contexto.BuscarTodosRegistros<PlanoConta>() orderby x.CodigoConta descending select x).Take(1).FirstOrDefault().CodigoConta;

            _contexto.Inserir<PlanoConta>(PopularPlanoConta(codigoEmpresa, descricaoConta, abreviacaoConta, classificacaoConta, cnpj, ultimoCodigoConta));
        }

        /// <summary>
        /// Each origin other than TitulosPagar or TitulosReceber inserts nothing. The rate-split
        /// items are loaded before the origin is checked.
        /// </summary>
        public void InserirDesdobramentoCustosModeloRateio(string numeroDocumento, int codigoModeloRateio, OrigemDesdobramentoCusto origemDesdobramento, int codigoFilial, int codigoEmpresa)
        {
            var itensModeloRateio = _modeloRateioServico.BuscarQuantidadeItensModeloRateio(codigoModeloRateio);

            if (origemDesdobramento == OrigemDesdobramentoCusto.TitulosPagar)
                GeraDesdobramentoTituloAPagarImportado(numeroDocumento, origemDesdobramento, codigoFilial, codigoEmpresa, itensModeloRateio);

            if (origemDesdobramento == OrigemDesdobramentoCusto.TitulosReceber)
                GeraDesdobramentoTituloAReceberImportado(numeroDocumento, origemDesdobramento, codigoFilial, codigoEmpresa, itensModeloRateio);
        }

        public decimal BuscarComissaoMaterial(int codigoMaterial, int codigoVendedor) => BuscarComissaoMaterialRetorno(codigoMaterial, codigoVendedor);
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Joins the material and the seller by code. The material's own percentage wins when it is
        /// above zero, otherwise the seller's product commission is used. When no pair matches, the
        /// result converts to 0.
        /// </summary>
        private decimal BuscarComissaoMaterialRetorno(int codigoMaterial, int codigoVendedor)
        {
            return Convert.ToDecimal((from material in _contexto.Materiais from vendedor in _contexto.Entidades where material.Codigo == codigoMaterial && vendedor.Codigo == codigoVendedor 
                                      select material.PercentualComissao > 0 ? material.PercentualComissao : vendedor.ComissaoProduto).FirstOrDefault());
        }

        /// <summary>
        /// Inserts one cost-split row per rate-split item for the payable title found by document
        /// number. CodigoItem is the 1-based position of the first item with the same CodigoItem,
        /// so items with codes 7 and 9 get 1 and 2. ValorCusto is the percentage of the title
        /// value: 1000 at 25 gives 250. Each item needs a CodigoCentroCusto, because .Value throws
        /// on null.
        /// </summary>
        private void GeraDesdobramentoTituloAPagarImportado(string numeroDocumento, OrigemDesdobramentoCusto origemDesdobramento, int codigoFilial, int codigoEmpresa, List<ModeloRateioItens> itensModeloRateio)
        {
            var tituloPagar = _buscaFinanceiroServico.ObterTituloAPagarPorNumeroDocumento(numeroDocumento, _codigoUsuario);
            foreach (var itemModeloRateio in itensModeloRateio)
            {
                var custosDesdobrados = new CustosDesdobrados
                {
                    CodigoLancamento = tituloPagar.Codigo,
                    CodigoItem = itensModeloRateio.FindIndex(x => x.CodigoItem == itemModeloRateio.CodigoItem) + 1,
                    NumeroParcela = 1,
                    CodigoOrigem = (int)origemDesdobramento,
                    NomeFormulario = "frm_Financeiro_Titulos_APagar",
                    CodigoUsuario = _codigoUsuario,
                    CodigoUsuarioAtualizou = _codigoUsuario,
                    CodigoEmpresa = codigoEmpresa,
                    CodigoCentroCusto = itemModeloRateio.CodigoCentroCusto.Value,
                    DataLancamento = DateTime.Now.Date,
                    DataCompetencia = tituloPagar.DataCadastro.ToString(),
                    NumeroPercentual = itemModeloRateio.NumeroPercentual,
                    ValorCusto = (tituloPagar.Valor * itemModeloRateio.NumeroPercentual) / 100,
                    DataAtualizacao = DateTime.Now,
                    DataCadastro = DateTime.Now,
                    DataPagamento = tituloPagar.DataCadastro,
                    CodigoFilial = codigoFilial,
                    CodigoContaGerencial = itemModeloRateio.CodigoContaGerencial
                };

                _contexto.Inserir(custosDesdobrados);
            }
        }

        /// <summary>
        /// Same split as the payable version, but for the receivable title found by document
        /// number. All values and positions are computed the same way.
        /// </summary>
        private void GeraDesdobramentoTituloAReceberImportado(string numeroDocumento, OrigemDesdobramentoCusto origemDesdobramento, int codigoFilial, int codigoEmpresa, List<ModeloRateioItens> itensModeloRateio)
        {
            var tituloReceber = _buscaFinanceiroServico.ObterTituloAReceberPorNumeroDocumento(numeroDocumento, _codigoUsuario);
            foreach (var itemModeloRateio in itensModeloRateio)
            {
                var custosDesdobrados = new CustosDesdobrados
                {
                    CodigoLancamento = tituloReceber.Codigo,
                    CodigoItem = itensModeloRateio.FindIndex(x => x.CodigoItem == itemModeloRateio.CodigoItem) + 1,
                    NumeroParcela = 1,
                    CodigoOrigem = (int)origemDesdobramento,
                    NomeFormulario = "frm_Financeiro_Titulos_APagar",
                    CodigoUsuario = _codigoUsuario,
                    CodigoUsuarioAtualizou = _codigoUsuario,
                    CodigoEmpresa = codigoEmpresa,
                    CodigoCentroCusto = itemModeloRateio.CodigoCentroCusto.Value,
                    DataLancamento = DateTime.Now.Date,
                    DataCompetencia = tituloReceber.DataCadastro.ToString(),
                    NumeroPercentual = itemModeloRateio.NumeroPercentual,
                    ValorCusto = (tituloReceber.Valor * itemModeloRateio.NumeroPercentual) / 100,
                    DataAtualizacao = DateTime.Now,
                    DataCadastro = DateTime.Now,
                    DataPagamento = tituloReceber.DataCadastro,
                    CodigoFilial = codigoFilial,
                    CodigoContaGerencial = itemModeloRateio.CodigoContaGerencial
                };

                _contexto.Inserir(custosDesdobrados);
            }
        }
        /// <summary>
        /// Takes the text before the first ';' (or the whole line if there is none), then trims and
        /// uppercases it, so " c ;x" gives "C".
        /// </summary>
        private static string ObterTipoSegmento(string linha)
        {
            var partes = linha.Split(';');
            return partes[0].Trim().ToUpperInvariant();
        }

        /// <summary>
        /// Builds a level-5 debit-nature account one number above codigoConta. Both timestamps use
        /// the current time.
        /// </summary>
        private PlanoConta PopularPlanoConta(int codigoEmpresa, string descricaoConta, string abreviacao, string classificacao, string cnpj, int codigoConta)
        {
            return new PlanoConta
            {
                CodigoConta = codigoConta + 1,
                Atributo = 1,
                CodigoEmpresa = codigoEmpresa,
                NumeroNivel = 5,
                NumeroNatureza = 'D',
                DescricaoConta = descricaoConta,
                Abreviacao = abreviacao,
                DescricaoClassificacao = classificacao,
                CpfCnpj = cnpj,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario,
            };
        }

        /// <summary>
        /// Segments are processed in the order they were parsed. The last seen supplier and
        /// material carry forward to later C/D groups.
        /// </summary>
        private void SalvarDados(List<object> resultados, ImportarArquivoOrdemCompraDto dto)
        {
            Entidade fornecedor = null;
            Material material = null;

            foreach (var segmento in resultados)
            {
                switch (segmento)
                {
                    case SegmentoA segA:
                        {
                            // The converter returns either an existing supplier (non-zero Codigo)
                            // or a new one. A new one is inserted here, and its generated id is
                            // written back so later headers can reference it.
                            fornecedor = segA.ConverterParaEntidade(dto, _contexto);
                            if (fornecedor.Codigo != 0)
                            {
                                // The supplier already exists, so the loop moves to the next
                                // segment without inserting.
                                continue;
                            }
                            else
                            {
                                fornecedor.Codigo = (int)_contexto.InserirERetornarId(fornecedor);
                            }

                            break;
                        }
                    case SegmentoB segB:
                        {
                            bool criarMaterial = false;
                            // The converter sets criarMaterial when the material has to be
                            // inserted. Either way it becomes the material used for every
                            // following item.
                            material = segB.ConverterParaMaterial(dto, _contexto, ref criarMaterial);
                            if (criarMaterial)
                            {
                                _contexto.Inserir(material);
                            }
                            break;
                        }
                    case SegmentoCD segCd:
                        {
                            // A C/D group cannot be saved unless an A line came before it in the
                            // file.
                            if (fornecedor == null)
                            {
                                throw new InvalidOperationException("Fornecedor não definido.");
                            }

                            var cabecalhoOrdem = segCd.Cabecalho.ConverterParaCabecalhoOrdemDeCompra(dto, _contexto, fornecedor);

                            // The header must be inserted first, because its generated id is given
                            // to the item conversion below.
                            cabecalhoOrdem.CodigoOrdemCompra = (int)_contexto.InserirERetornarId(cabecalhoOrdem);

                            foreach (var item in segCd.Itens)
                            {
                                // Each item gets the last material from a preceding B line, which
                                // may still be null if no B line came earlier.
                                var itemOrdem = item.ConverterParaOrdemCompraItem(dto, _contexto, cabecalhoOrdem, material);
                                itemOrdem.CodigoId = (int)_contexto.InserirERetornarId(itemOrdem);
                            }

                            break;
                        }
                    // Reached by a D line that had no C line before it.
                    default:
                        throw new InvalidOperationException("Tipo de segmento não suportado: " + segmento.GetType().Name);
                }
            }

        }
        #endregion
    }
}
