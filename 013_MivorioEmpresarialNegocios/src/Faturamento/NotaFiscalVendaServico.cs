/*
 * Creates outgoing sales notes and keeps their tax amounts up to date. It builds notes and items
 * from consumption lists or weighing tickets, recalculates withheld and FUST/Funttel taxes, checks
 * rules for controlled materials, and fills per-user temporary DANFE tables from an NFe XML. Most
 * methods load rows by code through the repositories built in the constructor, change fields in
 * memory and write them back through repository updates or SQL text run by ExecutarComando. Header
 * totals are derived from item values, so item calculations must finish before the totals step,
 * whether that step is CalcularTotaisImpostos or SP_TOTAL_NOTAS_FATURAMENTO. Several helpers
 * resolve a separate BancoContexto from the IoC kernel instead of using the injected context.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro;
using Mivorio.Empresarial.BD.Tabelas.Temporarias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Entities.Armamento;
using Mivorio.Empresarial.Entities.Cereais;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Filial;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Entities.Importacoes.NFe;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Negocios.Contabilidade;
using Mivorio.Empresarial.Negocios.Importacoes.NFe;
using Mivorio.Empresarial.Negocios.ReformaTributaria;
using Mivorio.Empresarial.Negocios.ReimpressaoDanfe;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Cereais;
using Mivorio.Empresarial.Repositorio.Cereais.Contratos;
using Mivorio.Empresarial.Repositorio.Danfe;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.NotaVenda;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using Mivorio.Empresarial.Repositorio.FilialRepositorio;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.LeitorRegra.Servicos;
using Mivorio.Empresarial.Utilitarios.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using NotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.NotaFiscal;
using Material = Mivorio.Empresarial.Entities.Materiais.Material;
using MaterialRepositorio = Mivorio.Empresarial.Repositorio.Materiais.MaterialRepositorio;
using NotaFiscalServico = Mivorio.Empresarial.BD.Tabelas.NotaFiscalServico;
using Entidade = Mivorio.Empresarial.BD.Tabelas.Entidade;
using Empresa = Mivorio.Empresarial.Dominio.Entidades.Empresa;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    /// <summary>
    /// Holds no per-call state, only the collaborators built in the constructor. Most public
    /// methods take codes rather than entities and load what they need on every call.
    /// </summary>
    public class NotaFiscalVendaServico
    {
        #region Propriedades

        private readonly NotaVendaRepositorio _notaVendaRepositorio;
        /// <summary>
        /// Both this field and _repositorioMaterial are MaterialRepositorio instances over the same
        /// repositorioBase. Different methods use one or the other.
        /// </summary>
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly OutrasNotasRepositorio _repositorioOutrasNotas;
        private readonly PesagemRepositorio _pesagemRepositorio;
        private readonly ContratosRepositorio _contratoRepositorio;
        private readonly FilialRepositorio _filialRepositorio;
        private readonly IRepositorioBase _repositorioBase;
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        private readonly MaterialRepositorio _repositorioMaterial;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;
        private readonly BuscaMaterialServico _buscaEstoqueServico;
        /// <summary>
        /// The injected context backs the entity and material searches and the DANFE
        /// temporary-table inserts and deletes. Helpers that call
        /// IoC.Kernel.Get&lt;BancoContexto&gt;() work on a separate context instance.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        private readonly DanfeRepositorio _danfeRepositorio;
        private readonly FustFunttelServico _fustFunttelServico;
        private readonly ReimpressaoDanfeServico _reimpressaoDanfeServico;
        /// <summary>
        /// Used only in InserirNotaFaturamentoItem, after the weighing-ticket item has been
        /// written.
        /// </summary>
        private readonly ReformaTributariaServico _reformaTributariaServico;

        #endregion

        #region Metodos Construtores

        /// <summary>
        /// Every repository wraps the same repositorioBase, and the search services wrap the same
        /// contexto, so all of them see the same storage.
        /// </summary>
        public NotaFiscalVendaServico(IRepositorioBase repositorioBase, BancoContextoBase contexto)
        {
            _notaVendaRepositorio = new NotaVendaRepositorio(repositorioBase);
            _materialRepositorio = new MaterialRepositorio(repositorioBase);
            _repositorioOutrasNotas = new OutrasNotasRepositorio(repositorioBase);
            _pesagemRepositorio = new PesagemRepositorio(repositorioBase);
            _contratoRepositorio = new ContratosRepositorio(repositorioBase);
            _filialRepositorio = new FilialRepositorio(repositorioBase);
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);
            _repositorioMaterial = new MaterialRepositorio(repositorioBase);
            _repositorioBase = repositorioBase;
            _contexto = contexto;
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);
            _danfeRepositorio = new DanfeRepositorio(repositorioBase);
            _buscaEstoqueServico = new BuscaMaterialServico(_contexto);
            _fustFunttelServico = new FustFunttelServico(repositorioBase);
            // Built with TipoNota.Servico. GeraDadosDanfeAtravesXml hands the XML to it when the
            // XML has no product NFe node.
            _reimpressaoDanfeServico = new ReimpressaoDanfeServico(_repositorioBase, _contexto, TipoNota.Servico);
            _reformaTributariaServico = new ReformaTributariaServico(_repositorioBase, _contexto);
        }

        #endregion

        #region Gravar notas fiscais de venda

        /// <summary>
        /// Copies quantity, unit value and total from the consumption item unchanged and takes the
        /// tax rates from the grid. The IPI rate is the exception: it comes from the material
        /// record, at the cost of one extra read per item. The unit is always "UN", and a null
        /// seller falls back to the note's entity code. Both dates are today at midnight. The grade
        /// must not be null; BuscarItensTributacoes guarantees an entry for every item before
        /// GravarItens calls this method.
        /// </summary>
        private NotaFiscalItem GerarNotaFiscalItem(NotaFiscal nota, MaterialConsumoItens item, int codigoItem, DadosGradeTributariaItem grade)
        {
            var notaFiscalItem = new NotaFiscalItem
            {
                CodigoLancamento = nota.Codigo,
                CodigoItem = codigoItem,
                CodigoMaterial = item.CodigoMaterial,
                Material = item.DescricaoMaterial,
                Quantidade = item.NumeroQuantidadeApontada,
                ValorUnitario = item.ValorUnitario,
                ValorTotal = item.ValorTotal,
                CodigoCme = grade.CodigoCmeSaida,
                DescricaoCme = grade.DescricaoCmeSaida ?? "SAÍDA",
                AliquotaCofins = grade.AliquotaCofins,
                AliquotaIcms = grade.AliquotaIcms,
                AliquotaIcmsSubstituicao = grade.AliquotaIcmsSubstituto,
                AliquotaIpi = BuscarAliquotaIpi(item.CodigoMaterial),
                AliquotaPis = grade.AliquotaPis,
                AliquotaMargemSubstituicao = grade.MargemSituacaoTributaria,
                PorcentagemReducao = grade.PercentualReducaoIcms,
                PorcentagemReducaoSituacaoTributaria = grade.PercentualReducaoIcmsSt,
                DescricaoUnidade = "UN",
                CodigoVendedor = nota.CodigoVendedor ?? nota.CodigoEntidade,
                DataCadastro = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day),
                DataAtualizacao = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day)
            };

            return notaFiscalItem;
        }

        /// <summary>
        /// Loads the whole material record and returns only its AliquotaIpi.
        /// </summary>
        private decimal BuscarAliquotaIpi(int codigoMaterial)
        {
            var aliquotaIpi = _materialRepositorio.BuscarMaterial(codigoMaterial);
            return aliquotaIpi.AliquotaIpi;
        }

        /// <summary>
        /// Links the source record in outras notas to the new note by storing the note code in
        /// CodigoNotaProdutoIndustrializado. It needs the code that GravarNota returns, so it runs
        /// after the header is saved.
        /// </summary>
        private void GravarCodigoNotaFiscalGeradaEmOutrasNotas(int codigoNotaFiscal, int codigoOutrasNotas)
        {
            var outrasNotas = _repositorioOutrasNotas.ObterNotas(codigoOutrasNotas);
            outrasNotas.CodigoNotaProdutoIndustrializado = codigoNotaFiscal;
            _repositorioBase.Alterar(outrasNotas);
        }

        /// <summary>
        /// Resolves one tax grid per sale item. The grid linked to the order comes first. If there
        /// is none, the method uses the natureza from the material's CME, picked by whether
        /// delivery crosses state lines. Items with neither are left out, and the count check then
        /// throws, listing their codes. Example: items for materials 10, 20 and 30, where 20 has no
        /// grid and no natureza, give two entries for three items, and the exception names "20".
        /// </summary>
        private List<KeyValuePair<int, DadosGradeTributariaItem>> BuscarItensTributacoes(List<MaterialConsumoItens> itensVenda, NotaFiscal notaFiscal, int codigoOutrasNotas)
        {
            // A separate context from the IoC kernel, not the injected _contexto.
            var contexto = IoC.Kernel.Get<BancoContexto>();
            var origem = OrigemPagamento.Venda;
            // The outras notas code is passed to the grid search as the order code, with origin
            // Venda.
            var codigoPedido = codigoOutrasNotas;
            var buscaTributacaoServico = new BuscaGradeTributariaServico(contexto, origem, codigoPedido);
            var itensTributacoes = new List<KeyValuePair<int, DadosGradeTributariaItem>>();
            // Computed once per call, because the entity and the branch are the same for every
            // item.
            var entregaInterestadual = VerificaEntregaInterestadual(notaFiscal);

            foreach (var item in itensVenda)
            {
                var tributacaoGradeAtual = buscaTributacaoServico.Buscar(item.CodigoMaterial);
                if (tributacaoGradeAtual != null)
                {
                    itensTributacoes.Add(new KeyValuePair<int, DadosGradeTributariaItem>(item.CodigoMaterial, tributacaoGradeAtual));
                    // A direct grid hit skips the material read and the natureza fallback.
                    continue;
                }

                var materialEmVenda = _materialRepositorio.BuscarMaterial(item.CodigoMaterial);
                // An interstate delivery uses CodigoCmeFuf and a same-state delivery uses
                // CodigoCmeDuf. A null code becomes 0 and is passed to the natureza lookup as it
                // is.
                var codigoCme = entregaInterestadual ? materialEmVenda.CodigoCmeFuf ?? 0 : materialEmVenda.CodigoCmeDuf ?? 0;
                tributacaoGradeAtual = buscaTributacaoServico.BuscarNaturezaMaterial(codigoCme, item.CodigoMaterial);

                if (tributacaoGradeAtual == null) continue;

                itensTributacoes.Add(new KeyValuePair<int, DadosGradeTributariaItem>(item.CodigoMaterial, tributacaoGradeAtual));
            }

            // There is one entry per resolved item, so any difference in count means at least one
            // item is unresolved. The throw happens before anything is written.
            if (itensTributacoes.Count != itensVenda.Count)
                throw new ProdutoSemNaturezaExcecao("Não existe natureza de estoque configurada para o(s) produto(s) " +
                                                    RetornarItensSemNatureza(itensTributacoes, itensVenda) +
                                                    ". Impossível gerar Nota de Venda.");

            return itensTributacoes;
        }


        /// <summary>
        /// The order matters. Tax grids are resolved first, so a missing natureza throws before
        /// anything is saved. Next the header is saved to get its code, the source outras notas
        /// record is linked to that code, and the items are written last, numbered from 1. Returns
        /// the new note code.
        /// </summary>
        public int InserirNotaFiscal(NotaFiscal notaFiscal, List<MaterialConsumoItens> itensVenda,
            int codigoOutrasNotas)
        {
            var tributacoesItens = BuscarItensTributacoes(itensVenda, notaFiscal, codigoOutrasNotas);

            // The code is stored on the same object because GerarNotaFiscalItem reads nota.Codigo
            // as each item's CodigoLancamento.
            notaFiscal.Codigo = _notaVendaRepositorio.GravarNota(notaFiscal);

            GravarCodigoNotaFiscalGeradaEmOutrasNotas(notaFiscal.Codigo, codigoOutrasNotas);

            // Items are written in itensVenda order, and that order fixes their CodigoItem values.
            GravarItens(itensVenda, notaFiscal, tributacoesItens);

            return notaFiscal.Codigo;
        }

        /// <summary>
        /// Joins with commas the material codes of sale items that have no grid key. A material
        /// that appears in several items is listed once per item. Example: items 10, 20, 20 with
        /// only 10 resolved give "20,20".
        /// </summary>
        private string RetornarItensSemNatureza(List<KeyValuePair<int, DadosGradeTributariaItem>> tributacoes, List<MaterialConsumoItens> itensVenda)
        {
            return string.Join(",", itensVenda.Where(x => !tributacoes.Select(y => y.Key).ToList().Contains(x.CodigoMaterial)).Select(x => x.CodigoMaterial).ToList());
        }

        /// <summary>
        /// Compares the UF of the delivery entity's city with the UF of the branch entity's city.
        /// Returns true only when they differ. Uses its own BancoContexto from the IoC kernel.
        /// </summary>
        private bool VerificaEntregaInterestadual(NotaFiscal notaFiscal)
        {
            var busca = new BuscaEntidadeServico(IoC.Kernel.Get<BancoContexto>());
            var entidadeEntrega = busca.BuscarEntidade(notaFiscal.CodigoEntidade);
            var entidadedadeFilial = busca.BuscarEntidadeFilial(notaFiscal.CodigoFilial, notaFiscal.CodigoEmpresa);

            var cidadeEntrega = busca.BuscarCidadeEntidade(entidadeEntrega.CodigoCidade);
            var cidadeFilial = busca.BuscarCidadeEntidade(entidadedadeFilial.CodigoCidade);

            if (cidadeEntrega.Uf == cidadeFilial.Uf) return false;

            return true;
        }

        /// <summary>
        /// Numbers items 1, 2, 3 and so on in list order and writes each with its own repository
        /// call. The grid is matched by material code, so repeated materials share the first
        /// matching entry, which comes from the same lookup anyway.
        /// </summary>
        private void GravarItens(List<MaterialConsumoItens> itensVenda, NotaFiscal notaFiscal,
            List<KeyValuePair<int, DadosGradeTributariaItem>> tributacoes)
        {
            var codigoItem = 1;

            foreach (var item in itensVenda)
            {
                // With no matching key, FirstOrDefault gives a default pair whose Value is null.
                // The count check in BuscarItensTributacoes ensures that case does not reach this
                // point.
                var tributacao = tributacoes.FirstOrDefault(x => x.Key == item.CodigoMaterial).Value;

                var itemNota = GerarNotaFiscalItem(notaFiscal, item, codigoItem, tributacao);

                _notaVendaRepositorio.GravarItemNota(itemNota);

                codigoItem++;
            }
        }

        /// <summary>
        /// Builds the single item (CodigoItem 1) of a note from a weighing ticket. Net weight
        /// becomes the quantity, the ticket values become the prices, and the branch code is stored
        /// as CodigoVendedor. The delivered quantity equals the net weight only when the branch has
        /// ControleEntrega == 1, otherwise it is 0. When no cereal tax grid exists, every grid rate
        /// and every derived tax value is 0. Example: ticket value 1000 and ICMS rate 12 give
        /// ValorIcms = 12 / 100 * 1000 = 120.
        /// </summary>
        private NotaFiscalItem ObterNotaFiscalItem(int codigoNota, int codigoFilial, int codigoUsuario, string informacaoAdicional, TicketPesagem ticketPesagem, Material material, Operacao cme, Entities.Filial.Filial empresaFilial)
        {
            var contexto = IoC.Kernel.Get<BancoContexto>();
            // The grid search uses origin ContratoCereal and is keyed by the note code, not by a
            // contract code.
            var pesagemServico = new BuscaGradeTributariaServico(contexto, OrigemPagamento.ContratoCereal, codigoNota);
            // Returns null when the product has no grid. The initializer below checks for that
            // case on every tax field.
            var tributacaoCereal = pesagemServico.Buscar(ticketPesagem.CodigoProduto);

            // Also reads the material's unit to store its abbreviation.
            return new NotaFiscalItem()
            {
                CodigoLancamento = codigoNota,
                CodigoItem = 1,
                CodigoVendedor = codigoFilial,
                CodigoMaterial = ticketPesagem.CodigoProduto,
                CodigoCme = cme.CodigoCme,
                CodigoUsuario = codigoUsuario,
                CodigoUsuarioAtualizou= codigoUsuario,
                Material = material.Descricao,
                DescricaoUnidade = _materialRepositorio.ObterMaterialUnidade(material.CodigoUnidade).Abreviatura,
                DescricaoCme = cme.Descricao,
                InformacaoAdicionalNfe = informacaoAdicional,
                Quantidade = ticketPesagem.NumeroPesoLiquido,
                ValorUnitario = ticketPesagem.ValorUnitario,
                ValorTotal = ticketPesagem.Valor,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                CodigoLote = ticketPesagem.CodigoLote,
                NumeroQuantidadeEntregue = (empresaFilial.ControleEntrega == 1 ? ticketPesagem.NumeroPesoLiquido : 0),
                AliquotaIpi = material.AliquotaIpi,
                AliquotaIcms = tributacaoCereal != null ? tributacaoCereal.AliquotaIcms : 0,
                AliquotaPis = tributacaoCereal != null ? tributacaoCereal.AliquotaPis : 0,
                AliquotaCofins = tributacaoCereal != null ? tributacaoCereal.AliquotaCofins : 0,
                PorcentagemReducao = tributacaoCereal != null ? tributacaoCereal.PercentualReducaoIcms : 0,
                PorcentagemReducaoSituacaoTributaria = tributacaoCereal != null ? tributacaoCereal.PercentualReducaoIcmsSt : 0,
                AliquotaMargemSubstituicao = tributacaoCereal != null ? tributacaoCereal.MargemSituacaoTributaria : 0,

                ValorBaseICms = (tributacaoCereal != null ? ticketPesagem.Valor : 0),
                ValorBaseICmsSubstituicao = (tributacaoCereal != null ? tributacaoCereal.AliquotaIcmsSubstituto : 0) * ticketPesagem.Valor,
                ValorCofins = (tributacaoCereal != null ? tributacaoCereal.AliquotaCofins : 0) / 100 * ticketPesagem.Valor,
                ValorIcms = (tributacaoCereal != null ? tributacaoCereal.AliquotaIcms : 0) / 100 * ticketPesagem.Valor,
                ValorIpi = (tributacaoCereal != null ? material.AliquotaIpi : 0) / 100 * ticketPesagem.Valor
            };
        }

        /// <summary>
        /// Loads the ticket, its product, the cereal operation used as the CME and the ticket's
        /// branch, then writes the built item. After the item is stored, the reform tax service and
        /// two stored procedures run against it. The item must exist before the procedures run, and
        /// the totals procedure runs last so the note header includes the new item.
        /// </summary>
        public void InserirNotaFaturamentoItem(int codigoNota, int codigoFilial, int codigoUsuario, string informacaoAdicional, int codigoLancamento, int codigoCliente)
        {
            var ticketPesagem = _pesagemRepositorio.ObterTicketPesagem(codigoLancamento);
            var material = _materialRepositorio.BuscarMaterial(ticketPesagem.CodigoProduto);
            var cme = _contratoRepositorio.ObterOperacaoCereal(ticketPesagem.CodigoOperacao);
            var empresaFilial = _filialRepositorio.ObterFilial(ticketPesagem.CodigoFilial, ticketPesagem.CodigoEmpresa);

            // The builder gets its own fresh read of the same ticket, not the ticketPesagem
            // variable loaded above.
            var calculoImpostoPorItem = ObterNotaFiscalItem(codigoNota, codigoFilial, codigoUsuario, informacaoAdicional, _pesagemRepositorio.ObterTicketPesagem(codigoLancamento), material, cme, empresaFilial);

            _notaVendaRepositorio.GravarItemNota(calculoImpostoPorItem);

            // Keys of the stored row are passed as strings: table name, note, material, item and
            // CME. The client code is passed as an integer, followed by two false flags.
            _reformaTributariaServico.CalcularImpostos(
                "TBL_NOTAS_FATURAMENTO_ITENS",
                codigoNota.ToString(),
                codigoCliente,
                calculoImpostoPorItem.CodigoMaterial.ToString(),
                calculoImpostoPorItem.CodigoItem.ToString(),
                calculoImpostoPorItem.CodigoCme.ToString(),
                false, false);

            // Recomputes the item taxes in the database from note, item, CME and material.
            _repositorioBase.ExecutarComando($"SP_CALCULA_IMPOSTOS_NOTAS_FATURAMENTO {codigoNota}, {calculoImpostoPorItem.CodigoItem}, {calculoImpostoPorItem.CodigoCme}, {calculoImpostoPorItem.CodigoMaterial}");
            // Recomputes the header totals from all stored items.
            _repositorioBase.ExecutarComando($"SP_TOTAL_NOTAS_FATURAMENTO {codigoNota}");
        }
        #endregion

        #region Venda com regras de negócio

        /// <summary>
        /// A null or empty code returns true, and so does a note with no munição items. The check
        /// looks only at items whose material has ControleArmamento Municao and stops at the first
        /// one. It returns false if the registration is missing, has no serial or description, has
        /// no validity date, or has a validity date before now. Otherwise it returns true. A
        /// non-numeric code makes Convert.ToInt32 throw.
        /// </summary>
        public bool ValidaRegistroMunicaoCliente(string codigoLancamento)
        {
            if (!string.IsNullOrEmpty(codigoLancamento))
            {
                // The filter reads the material of every item, one query per item.
                foreach (var item in _notaVendaRepositorio.ObterNotaVendaItens(Convert.ToInt32(codigoLancamento)).Where(x => _repositorioMaterial.BuscarMaterial(x.CodigoMaterial).ControleArmamento == TipoControleArmamento.Municao))
                {
                    // The registration is looked up by the item's CodigoLancamento, which is the
                    // note's own code, so it is one record per note.
                    var registro = _faturamentoRepositorio.ObterValidacaoRegistroArmamento(Convert.ToInt32(item.CodigoLancamento));

                    // Example: a registration with a serial and a description whose validity ended
                    // yesterday returns false.
                    if (registro == null ||
                      (string.IsNullOrEmpty(registro.NumeroSerie) ||
                       string.IsNullOrEmpty(registro.DescricaoRegistro) ||
                       (!registro.DataValidadeRegistro.HasValue) ||
                       (registro.DataValidadeRegistro < DateTime.Now)))
                        return false;

                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the note has controlled material and the carrier has no
        /// DadosAdicionais row that holds a non-empty license number and a release date today or
        /// later. Example: a license released until yesterday does not count, so a note with
        /// controlled material returns true.
        /// </summary>
        public bool ValidarExisteMaterialControladoTransporteSemLicenca(int codigoLancamento, int codigoTransportadora, OrigemLancamento origem)
        {
            var dadosAdicionaisTransportadora = _contexto.BuscarTodosRegistros<DadosAdicionais>(x => x.Codigo == codigoTransportadora && x.DataLiberaVendaPoliciaFederal >= DateTime.Now.Date && x.NumeroLicencaPoliciaFederal != null && x.NumeroLicencaPoliciaFederal != string.Empty);
            return _repositorioMaterial.ExisteMaterialControladoNaNota(codigoLancamento, origem) && !dadosAdicionaisTransportadora.Any();
        }

        /// <summary>
        /// Recomputes the desonerated ICMS ST of one item and rewrites the note total. It starts
        /// from the stored sum over all items. If the item's natureza has a reason other than
        /// Nenhum, the item's old value is swapped for base ST × rate / 100 − ICMS, and its ICMS ST
        /// is set to zero. Example: base 1000, ST rate 18 and ICMS 120 give 180 − 120 = 60. The
        /// header total is written in both cases.
        /// </summary>
        public void RecalcularDesoneradoIcmsSt(string codigoLancamento, string codigoItem)
        {
            var itens = _notaVendaRepositorio.ObterNotaVendaItens(Convert.ToInt32(codigoLancamento)).ToList();
            // Taken before any change, so it includes the item's old value.
            var valorIcmsStDesoneradoTotal = itens.Sum(x => x.ValorIcmsStDesonerado);

            var item = itens.FirstOrDefault(x => x.CodigoItem == Convert.ToInt32(codigoItem));

            // Needs a matching item with a CodigoCme, because both are dereferenced here.
            if (_repositorioMaterial.ObterNatureza(Convert.ToInt32(item.CodigoCme)).NumeroMotivoDesoneracaoIcmSt != EnumMotivoDesoneracaoIcmSt.Nenhum)
            {
                // Subtracting the old value and then adding the new one keeps the total equal to
                // the sum of all items without reloading them.
                valorIcmsStDesoneradoTotal -= item.ValorIcmsStDesonerado;
                item.ValorIcmsStDesonerado = (item.ValorBaseICmsSubstituicao * (item.AliquotaIcmsSubstituicao / 100)) -
                                             item.ValorIcms;
                valorIcmsStDesoneradoTotal += item.ValorIcmsStDesonerado;
                item.ValorIcmsSt = 0.0M;
                _notaVendaRepositorio.AtualizarItemNotaVenda(item);
            }

            // Reloaded separately. Only ValorIcmsStDesonerado is changed on it before saving.
            var notaVenda = _notaVendaRepositorio.ObterNotaVenda(Convert.ToInt32(codigoLancamento));
            notaVenda.ValorIcmsStDesonerado = valorIcmsStDesoneradoTotal;

            _notaVendaRepositorio.AtualizarNotaVenda(notaVenda);
        }

        /// <summary>
        /// Does nothing when the company and branch have no billing configuration or when automatic
        /// exit date and time adjustment is off. Otherwise the exit date becomes today at midnight
        /// and the exit time becomes now.
        /// </summary>
        public void AtualizarDataHoraSaida(int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            var lancamento = _notaVendaRepositorio.ObterNotaVenda(codigoLancamento);
            var faturamentoConfiguracao = _faturamentoRepositorio.ObterConfiguracao(codigoEmpresa, codigoFilial);

            if (faturamentoConfiguracao == null)
                return;

            if (!faturamentoConfiguracao.AjustarDataHoraSaidaAutomaticamente)
                return;

            lancamento.DataSaida = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            lancamento.HoraSaida = DateTime.Now;

            _faturamentoRepositorio.AtualizarEntidade(lancamento);
        }

        /// <summary>
        /// For each item of the note: zero the stored CSLL and IRRF, then recompute them when the
        /// note qualifies. A note qualifies either with Sintegra code 21 or 22, a client whose
        /// state-registration indicator converts to true and a service/communication type outside
        /// 9, 8 and 0, or with Sintegra code 55 or 62. CSLL is set only when the CME has X_CSLL.
        /// IRRF is always set, although CalcularIRRF may return 0. Items that do not qualify keep
        /// the zeros written first.
        /// </summary>
        public void CalcularIRRFeCSLL(int codigoLancamento)
        {
            var itens = _notaVendaRepositorio.ObterNotaVendaItens(Convert.ToInt32(codigoLancamento)).ToList();

            foreach (var item in itens)
            {
                // Every item belongs to the same note, so each pass reloads the same header.
                var notaFiscal = _notaVendaRepositorio.ObterNotaVenda(item.CodigoLancamento);
                // Runs before the checks, so an item that no longer qualifies is left at zero in
                // the database.
                ZerarImpostosCSSLeIRRF(item);

                Entidade entidadeCliente = _buscaEntidadeServico.BuscarEntidade(notaFiscal.CodigoEntidade);
                // Client types in this list are excluded from the code 21/22 branch.
                var clienteDiferenteDoPadrao = new List<int> {9,8,0};

                if((notaFiscal.CodigoSintegra == 21 || notaFiscal.CodigoSintegra == 22) && Convert.ToBoolean(entidadeCliente.NumeroIndicadorInscricaoEstadual) && !clienteDiferenteDoPadrao.Contains(entidadeCliente.NumeroTipoClienteServicoComunicacao))
                {
                    // Reads the CME's X_CSLL flag with one query per item.
                    var reterCssl = _repositorioBase.BuscarPorQuery<bool>($"SELECT X_CSLL FROM TBL_CME WHERE CD_CME = {item.CodigoCme}");
                    if (reterCssl)
                    {
                        item.ValorCSSLRetido = CalcularCSSL(notaFiscal, item.ValorTotal,
                                Convert.ToInt32(item.CodigoCme));
                    }
                    item.ValorIRRFRetido = CalcularIRRF(notaFiscal, item.ValorTotal, Convert.ToInt32(item.CodigoCme));
                    _faturamentoRepositorio.AtualizarEntidade(item);
                }

                // Code 21/22 and code 55/62 cannot both hold, so at most one of the two blocks
                // runs for an item.
                if (notaFiscal.CodigoSintegra == 55 || notaFiscal.CodigoSintegra == 62)
                {
                    var reterCssl = _repositorioBase.BuscarPorQuery<bool>($"SELECT X_CSLL FROM TBL_CME WHERE CD_CME = {item.CodigoCme}");
                    if (reterCssl)
                    {
                        item.ValorCSSLRetido = CalcularCSSL(notaFiscal, item.ValorTotal,
                                Convert.ToInt32(item.CodigoCme));
                    }
                    item.ValorIRRFRetido = CalcularIRRF(notaFiscal, item.ValorTotal, Convert.ToInt32(item.CodigoCme));
                    _faturamentoRepositorio.AtualizarEntidade(item);
                }
            }
        }

        /// <summary>
        /// Does nothing for a note without items. When the client retains PIS or COFINS, one UPDATE
        /// per tax sets each item's retention rate from its material and the retained value as item
        /// total × rate / 100. Only materials with X_RETEM_PIS_COFINS = 1 and a positive rate are
        /// touched. Example: an item total of 1000 at 0.65 retains 6.50. A client that is not found
        /// updates nothing.
        /// </summary>
        public void CalcularRetencoesNotaFiscalGerada(int codigoLancamento)
        {
            if (!_notaVendaRepositorio.ObterNotaVendaItens(codigoLancamento).Any())
                return;

            var notaVenda = _notaVendaRepositorio.ObterNotaVenda(codigoLancamento);
            var entidadeCliente = _buscaEntidadeServico.BuscarEntidade(notaVenda.CodigoEntidade);

            if (entidadeCliente != null && entidadeCliente.RetemPis)
            {
                var sql = new StringBuilder("UPDATE ITEM ");
                sql.Append("  SET ITEM.NR_PERCENTUAL_RET_PIS = MATERIAL.NR_PERCENTUAL_RET_PIS, ITEM.VL_PIS_RETIDO = ITEM.VL_TOTAL * (MATERIAL.NR_PERCENTUAL_RET_PIS / 100) ");
                sql.Append("FROM TBL_NOTAS_FATURAMENTO_ITENS ITEM INNER JOIN TBL_MATERIAIS MATERIAL ON MATERIAL.CD_MATERIAL = ITEM.CD_MATERIAL ");
                sql.Append(string.Format("WHERE ITEM.CD_LANCAMENTO = {0} AND MATERIAL.X_RETEM_PIS_COFINS = 1 AND ISNULL(MATERIAL.NR_PERCENTUAL_RET_PIS, 0) > 0", codigoLancamento));

                _repositorioBase.ExecutarComando(sql.ToString());
            }

            if (entidadeCliente != null && entidadeCliente.RetemCofins)
            {
                var sql = new StringBuilder("UPDATE ITEM ");
                sql.Append("  SET ITEM.NR_PERCENTUAL_RET_COFINS = MATERIAL.NR_PERCENTUAL_RET_COFINS, ITEM.VL_COFINS_RETIDO = ITEM.VL_TOTAL * (MATERIAL.NR_PERCENTUAL_RET_COFINS / 100) ");
                sql.Append("FROM TBL_NOTAS_FATURAMENTO_ITENS ITEM INNER JOIN TBL_MATERIAIS MATERIAL ON MATERIAL.CD_MATERIAL = ITEM.CD_MATERIAL ");
                sql.Append(string.Format("WHERE ITEM.CD_LANCAMENTO = {0} AND MATERIAL.X_RETEM_PIS_COFINS = 1 AND ISNULL(MATERIAL.NR_PERCENTUAL_RET_COFINS, 0) > 0", codigoLancamento));

                _repositorioBase.ExecutarComando(sql.ToString());
            }
        }

        /// <summary>
        /// Adds up the retained CSLL and IRRF over the note's items and records them in the note's
        /// Observacao. If the text already has an "IRRF Ret" or "CSLL Ret" label, the numbers in it
        /// are rewritten. Otherwise a label text is appended for whichever values are positive. If
        /// neither value is positive, the text is left as it is, but the note is saved anyway.
        /// </summary>
        public void AtualizarObservacaoNotaIRRFeCSSL(int codigoLancamento)
        {
            var notaVenda = _notaVendaRepositorio.ObterNotaVenda(codigoLancamento);
            // Returns a dynamic row, so valorCSSL and valorIRRF are read by name at runtime.
            dynamic valores = _repositorioBase.BuscarPorQuery(string.Format("SELECT SUM(VL_CSLL_RETIDO) as valorCSSL, SUM(VL_IRRF_RETIDO) as valorIRRF FROM TBL_NOTAS_FATURAMENTO_ITENS WHERE CD_LANCAMENTO = {0}", codigoLancamento));

            if (valores.valorCSSL > 0 && valores.valorIRRF > 0)
            {
                if (notaVenda.Observacao.Contains("IRRF Ret") || notaVenda.Observacao.Contains("CSLL Ret"))
                    notaVenda.Observacao = AtualizarValoresImpostosObservacao(notaVenda.Observacao, valores);
                else
                    notaVenda.Observacao = notaVenda.Observacao + string.Format("IRRF Ret {0} CSLL Ret {1}", valores.valorIRRF.ToString("0.00"), valores.valorCSSL.ToString("0.00"));
            }
            else if (valores.valorCSSL > 0 && valores.valorIRRF == 0)
            {
                if (notaVenda.Observacao.Contains("IRRF Ret") || notaVenda.Observacao.Contains("CSLL Ret"))
                    notaVenda.Observacao = AtualizarValoresImpostosObservacao(notaVenda.Observacao, valores);
                else
                    notaVenda.Observacao = notaVenda.Observacao + string.Format("CSLL Ret {0}", valores.valorCSSL.ToString("0.00"));
            }
            else if (valores.valorCSSL == 0 && valores.valorIRRF > 0)
            {
                if (notaVenda.Observacao.Contains("IRRF Ret") || notaVenda.Observacao.Contains("CSLL Ret"))
                    notaVenda.Observacao = AtualizarValoresImpostosObservacao(notaVenda.Observacao, valores);
                else
                    notaVenda.Observacao = notaVenda.Observacao + string.Format("IRRF Ret {0} ", valores.valorIRRF.ToString("0.00"));
            }

            _faturamentoRepositorio.AtualizarEntidade(notaVenda);
        }

        /// <summary>
        /// Uses the CME's CSLL rate when it is positive. Otherwise it falls back to the company's
        /// PercentualCSSLServico. Example: an item of 1000 with a CME rate of 1 gives 10. With a
        /// CME rate of 0 and a company rate of 1, the result is also 10.
        /// </summary>
        private decimal CalcularCSSL(NotaFiscal lancamento, decimal valorItem, int codigoCME)
        {
            decimal valorImposto;
            var aliquotaCSLL = _faturamentoRepositorio.BuscarCSLL(codigoCME);
            if (aliquotaCSLL > 0)
            {
                valorImposto = valorItem * (aliquotaCSLL / 100);
                return valorImposto;
            }
            var dadosImposto = _faturamentoRepositorio.BuscarImposto(lancamento.CodigoEmpresa);
            valorImposto = valorItem * (dadosImposto.PercentualCSSLServico / 100);

            return valorImposto;
        }

        /// <summary>
        /// Returns 0 unless the CME is marked to retain IRRF and the client retains IRRF as well.
        /// Otherwise it uses the CME rate when positive and the company's PercentualIRRFNotaFiscal
        /// as fallback. Example: an item of 1000 at 1.5 gives 15.
        /// </summary>
        private decimal CalcularIRRF(NotaFiscal lancamento, decimal valorItem, int codigoCME)
        {
            decimal valorImposto;
            var aliquotaIRRF = _faturamentoRepositorio.BuscarIRRF(codigoCME);
            // The rate is read before the flag checks, so the lookup happens even when the result
            // is 0.
            var retemIrrf = _faturamentoRepositorio.BuscarRetemIRRF(codigoCME);
            if (!retemIrrf)
            {
                return 0;
            }
            var clienteRetemIrrf = _faturamentoRepositorio.BuscarClienteRetemIRRF(lancamento.CodigoEntidade);
            if (!clienteRetemIrrf)
            {
                return 0;
            }
            if (aliquotaIRRF > 0)
            {
                valorImposto = valorItem * (aliquotaIRRF / 100);
                return valorImposto;
            }
            var dadosImposto = _faturamentoRepositorio.BuscarImposto(lancamento.CodigoEmpresa);
            valorImposto = valorItem * (dadosImposto.PercentualIRRFNotaFiscal / 100);
            return valorImposto;
        }

        /// <summary>
        /// Finds numbers written with a comma, such as "15,00", and rewrites them by position, not
        /// by the label before them. The first match gets the IRRF value, the second gets the CSLL
        /// value, and later matches are untouched. A comma number earlier in the text counts as the
        /// first match. String.Replace changes every occurrence of the matched text. Example: "IRRF
        /// Ret 15,00 CSLL Ret 10,00" with new values 20 and 12 becomes "IRRF Ret 20,00 CSLL Ret
        /// 12,00".
        /// </summary>
        private string AtualizarValoresImpostosObservacao(string observacao, dynamic valores)
        {
            Regex rx = new Regex(@"\d+\,\d+[0-9]?");
            MatchCollection matches = rx.Matches(observacao);
            for (var n = 0; n < matches.Count; n++)
            {
                string match = matches[n].Value;
                switch (n)
                {
                    case 0:
                        observacao = observacao.Replace(match, valores.valorIRRF.ToString("0.00"));
                        break;
                    case 1:
                        observacao = observacao.Replace(match, valores.valorCSSL.ToString("0.00"));
                        break;
                    default:
                        break;
                }
            }

            return observacao;
        }

        /// <summary>
        /// Clears CSLL and then IRRF on the stored row, keyed by note and item. The in-memory item
        /// keeps the values it was loaded with.
        /// </summary>
        private void ZerarImpostosCSSLeIRRF(NotaFiscalItem item)
        {
            _repositorioBase.ExecutarComando(MontaSqlCSLLZerado(item));
            _repositorioBase.ExecutarComando(MontaSqlIRRFZerado(item));
        }

        /// <summary>
        /// Builds an UPDATE that sets VL_CSLL_RETIDO to zero for a single note item.
        /// </summary>
        private string MontaSqlCSLLZerado(NotaFiscalItem item)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("UPDATE TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine(" SET VL_CSLL_RETIDO = 0.00");
            sql.AppendLine(string.Format(" WHERE CD_LANCAMENTO = {0} AND CD_ITEM = {1}",
                                         item.CodigoLancamento,
                                         item.CodigoItem)
            );

            return sql.ToString();
        }

        /// <summary>
        /// Builds an UPDATE that sets VL_IRRF_RETIDO to zero for a single note item.
        /// </summary>
        private string MontaSqlIRRFZerado(NotaFiscalItem item)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("UPDATE TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine(" SET VL_IRRF_RETIDO = 0.00");
            sql.AppendLine(string.Format(" WHERE CD_LANCAMENTO = {0} AND CD_ITEM = {1}",
                                         item.CodigoLancamento,
                                         item.CodigoItem)
            );

            return sql.ToString();
        }

        #endregion

        #region Danfe


        /// <summary>
        /// This user's temporary rows are cleared first, so an earlier print by the same user
        /// cannot mix in. The header, items, installments and message follow. The logo update runs
        /// last and uses the stored note's company.
        /// </summary>
        private void PopularDanfeComDadosDoXml(ImportarNFe nfe, int LcodigoLancamento, int codigoUsuarioLogado)
        {
            LimparTabelasTemporariasDanfe(codigoUsuarioLogado);
            _contexto.Inserir(PopularNfeDanfeTemporaria(nfe, LcodigoLancamento, codigoUsuarioLogado));

            // Products whose code resolves to no material are skipped, so the DANFE can list fewer
            // items than the XML has.
            PopularNfeDanfeItensTemporaria(nfe, LcodigoLancamento, codigoUsuarioLogado).ForEach(item => _contexto.Inserir(item));
            PopularNfeDanfeDuplicatas(nfe, LcodigoLancamento, codigoUsuarioLogado).ForEach(item => _contexto.Inserir(item));

            _contexto.Inserir(PopularNfeDanfeMensagens(nfe, LcodigoLancamento, codigoUsuarioLogado));

            _danfeRepositorio.AtualizarLogoDadosDanfe(_faturamentoRepositorio.ObterNotaFiscal(LcodigoLancamento).CodigoEmpresa, codigoUsuarioLogado);

        }

        /// <summary>
        /// The fiscal-use message is taken from the NFe's infAdFisco.
        /// </summary>
        private NfeDanfeMensagensPadrao PopularNfeDanfeMensagens(ImportarNFe nfe, int codigoLancamento,
            int codigoUsuarioLogado)
        {
            return new NfeDanfeMensagensPadrao()
            {
                CodigoLancamento = codigoLancamento,
                CodigoUsuario = codigoUsuarioLogado,
                DescricaoMensagem = nfe.NFe.infAdFisco
            };
        }

        /// <summary>
        /// Installments come from the note stored in the database, not from the XML. Each row
        /// carries its own number, the total count and the XML note number. A note with no
        /// installments produces no rows.
        /// </summary>
        private List<NfeDanfeParcelas> PopularNfeDanfeDuplicatas(ImportarNFe nfe, int codigolancamento, int codigoUsuarioLogado)
        {
            var itens = new List<NfeDanfeParcelas>();
            var pagamentoLancamentos = _faturamentoRepositorio.RetornarParcelasNotaFiscal(codigolancamento);

            var i = 1;
            foreach (var p in pagamentoLancamentos)
            {
                itens.Add(new NfeDanfeParcelas()
                {
                    CodigoLancamento = codigolancamento,
                    CodigoUsuario = codigoUsuarioLogado,
                    DataVencimento = p.DataVencimento,
                    NumeroParcela = p.NumeroParcela,
                    NumeroParcelas = pagamentoLancamentos.Count,
                    NumeroDocumento = Convert.ToInt32(nfe.NFe.nNF),
                    ValorParcela = p.Valor
                });
                i++;
            }
            return itens;
        }

        /// <summary>
        /// Maps each XML product to a DANFE item. Same UF for emitente and destinatário picks the
        /// material's CodigoCmeDuf, and different UFs pick CodigoCmeFuf. XML decimals have their
        /// "." replaced with "," before Convert.ToDecimal, so parsing depends on a comma-decimal
        /// current culture: "12.50" becomes "12,50", which is 12.5. Item numbers advance only for
        /// products that resolve to a material.
        /// </summary>
        private List<NfeDanfeItens> PopularNfeDanfeItensTemporaria(ImportarNFe nfe, int codigolancamento, int codigoUsuarioLogado)
        {
            var item = new List<NfeDanfeItens>();
            var i = 1;
            var tributado = nfe.Emitente.UF == nfe.Destinatario.UF;
            var cstCsosn = "";
            var aliquotaIpi = "0";
            var aliquotaIpiValor = "0";

            var codigoEmpresa = _faturamentoRepositorio.ObterNotaFiscal(codigolancamento).CodigoEmpresa;

            // The company's product code setting is read once and copied onto every item.
            var codigoProdutoNfe = _contexto.BuscarTodosRegistros<Empresa>(x => x.cdEmpresa == codigoEmpresa).FirstOrDefault().nrCodigoProdutoNfe;

            foreach (var produtoXml in nfe.Produtos)
            {

                if (produtoXml.Icms.CST != null)
                {
                    cstCsosn = produtoXml.Icms.CST.ToString();
                }

                // Checked after CST, so when both are present the CSOSN value is the one shown.
                if (produtoXml.Icms.CSOSN != null)
                {
                    cstCsosn = produtoXml.Icms.CSOSN.ToString();
                }

                if (produtoXml.Ipi.pIPI != null)
                {
                    aliquotaIpi = produtoXml.Ipi.pIPI;
                }

                if (produtoXml.Ipi.vIPI != null)
                {
                    aliquotaIpiValor = produtoXml.Ipi.vIPI;
                }

                BD.Tabelas.Materiais.DadosMaterial material;
                // A numeric cProd is looked up as a material code. Anything else is looked up as
                // an identifier.
                var sucesso = int.TryParse(produtoXml.cProd, out int codigoMaterial);

                if (sucesso)
                {
                    material = _buscaEstoqueServico.BuscarDadosMateriais(codigoMaterial);
                }
                else
                {
                    material = _buscaEstoqueServico.BuscarDadosMateriaisPorIdentificador(produtoXml.cProd);
                }

                if (material != null)
                {
                    item.Add(new NfeDanfeItens()
                    {
                        CodigoLancamento = codigolancamento,
                        CodigoMaterial = material.CodigoMaterial,
                        CodigoIdentificacao = produtoXml.cProd,
                        CodigoItem = i,
                        DescricaoCfop = produtoXml.CFOP,
                        CodigoNcm = produtoXml.NCM,
                        CodigoCme = tributado ? material.CodigoCmeDuf : material.CodigoCmeFuf,
                        AliquotaIcms = Convert.ToDecimal(produtoXml.Icms.pICMS.Replace(".", ",")),
                        AliquotaIpi = Convert.ToDecimal(aliquotaIpi.Replace(".", ",")),
                        CodigoMaterialFornecedor = material.CodigoMaterial.ToString(),
                        DescricaoMaterial =
                            produtoXml.xProd,
                        DescricaoUnidade = produtoXml.uCom,
                        NumeroQuantidade = Convert.ToDecimal(produtoXml.qCom.Replace(".", ",")),
                        CodigoUsuario = codigoUsuarioLogado,
                        ValorBaseIcms = Convert.ToDecimal(produtoXml.Icms.vBC.Replace(".", ",")),
                        ValorBaseIcmsSubstituicao = produtoXml.Icms.vBCST == null ? decimal.Zero : Convert.ToDecimal(produtoXml.Icms.vBCST.Replace(".", ",")),
                        ValorIcms = Convert.ToDecimal(produtoXml.Icms.vICMS.Replace(".", ",")),
                        ValorIcmsSubstituicao = produtoXml.Icms.vICMSST == null ? decimal.Zero : Convert.ToDecimal(produtoXml.Icms.vICMSST.Replace(".", ",")),
                        ValorIpi =
                            Convert.ToDecimal(aliquotaIpiValor.Replace(".", ",")),
                        ValorDescontoItem = produtoXml.vDesc == null ? 0 : Convert.ToDecimal(produtoXml.vDesc.Replace(".", ",")),
                        ValorTotal = Convert.ToDecimal(produtoXml.vProd.Replace(".", ",")),
                        ValorUnitario = Convert.ToDecimal(produtoXml.vUnCom.Replace(".", ",")),
                        DescricaoNatureza = produtoXml.natOp,
                        DescricaoSituacaoTributaria = cstCsosn,
                        NumeroCodigoProdutoNfe = codigoProdutoNfe
                    });
                    i++;
                }
            }

            return item;
        }

        /// <summary>
        /// Deletes only the rows of this user from the five temporary DANFE tables, so other users'
        /// prints are not touched.
        /// </summary>
        private void LimparTabelasTemporariasDanfe(int codigoUsuarioLogado)
        {
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE WHERE (CD_USUARIO =  {codigoUsuarioLogado} )");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE_PRODUTOS_SERVICOS WHERE (CD_USUARIO = {codigoUsuarioLogado})");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE_PARCELAS WHERE (CD_USUARIO = {codigoUsuarioLogado})");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE_DEPENDENTES WHERE (CD_USUARIO = {codigoUsuarioLogado})");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE_MENSAGENS_PADRAO WHERE (CD_USUARIO = {codigoUsuarioLogado})");
        }

        /// <summary>
        /// Fills the DANFE header mostly from the XML. The client is found by CNPJ, or by CPF when
        /// the CNPJ is empty. Emission and exit dates, protocol date and access key come from the
        /// stored note. Phones are split by position: for "0451234567", Substring(1, 2) gives the
        /// DDD "45" and Substring(3) gives "1234567". Optional totals such as vST and the weights
        /// default to zero, but the other totals are parsed without a null check.
        /// </summary>
        private NfeDanfe PopularNfeDanfeTemporaria(ImportarNFe nfe, int codigolancamento, int codigoUsuarioLogado)
        {
            var entidadeCliente = _buscaEntidadeServico.BuscarEntidadePorCpfCnpj(string.IsNullOrEmpty(nfe.NFe.Destinatario.CNPJ) ? nfe.NFe.Destinatario.CPF : nfe.NFe.Destinatario.CNPJ);
            _faturamentoRepositorio.BuscarImposto(entidadeCliente.Codigo);
            // The stored note supplies the dates, protocol and key that the header does not take
            // from the XML.
            var notaFiscal = _faturamentoRepositorio.ObterNotaFiscal(codigolancamento);

            // ValorFunrural is the client's rate × vBC, and ValorTributosNf is COFINS + PIS + IPI
            // + ICMS. Example: 10 + 5 + 0 + 120 = 135. vBC also feeds ValorBaseIss.
            return new NfeDanfe()
            {
                CodigoLancamento = codigolancamento,
                NumeroDocumento = Convert.ToInt32(nfe.NFe.nNF),
                CodigoUsuario = codigoUsuarioLogado,
                TipoNfe = Convert.ToInt32(nfe.NFe.TpNF),
                NumeroSerie = nfe.NFe.Serie,
                CodigoCliente = string.IsNullOrEmpty(nfe.NFe.cCliente) ? null : Convert.ToInt32(nfe.NFe.cCliente),
                CPFCNPJCliente =
                    string.IsNullOrEmpty(nfe.NFe.Destinatario.CNPJ)
                        ? nfe.NFe.Destinatario.CPF
                        : nfe.NFe.Destinatario.CNPJ,
                BairroCliente = nfe.NFe.Destinatario.xBairro,
                ComplementoCliente = nfe.NFe.Destinatario.xCpl,
                CidadeCliente = nfe.NFe.Destinatario.xMun,
                CepCliente = nfe.NFe.Destinatario.CEP,
                InscricaoEstadualCliente = nfe.NFe.Destinatario.IE,
                DDDCliente =
                    string.IsNullOrEmpty(nfe.NFe.Destinatario.Fone)
                        ? null
                        : nfe.NFe.Destinatario.Fone.Substring(1, 2),
                NumeroTelefoneCliente = string.IsNullOrEmpty(nfe.NFe.Destinatario.Fone) ? null : nfe.NFe.Destinatario.Fone.Substring(3),
                UfCliente = nfe.NFe.Destinatario.UF,
                NumeroCliente = string.IsNullOrEmpty(nfe.NFe.Destinatario.nro) ? null : Convert.ToInt32(nfe.NFe.Destinatario.nro),
                EnderecoCliente = nfe.NFe.Destinatario.xLgr,
                Cliente = nfe.NFe.Destinatario.xNome,
                Emitente = nfe.NFe.Emitente.xNome,
                InscricaoMunicipalEmitente = nfe.NFe.Emitente.IM,
                CPFCNPJEmitente =
                    string.IsNullOrEmpty(nfe.NFe.Emitente.CNPJ) ? nfe.NFe.Emitente.CPF : nfe.NFe.Emitente.CNPJ,
                BairroEmitente = nfe.NFe.Emitente.xBairro,
                CidadeEmitente = nfe.NFe.Emitente.xMun,
                EnderecoEmitente = nfe.NFe.Emitente.xLgr,
                DDDEmitente =
                    string.IsNullOrEmpty(nfe.NFe.Emitente.Fone)
                        ? null
                        : nfe.NFe.Emitente.Fone.Substring(1, 2),
                NumeroTelefoneEmitente = string.IsNullOrEmpty(nfe.NFe.Emitente.Fone) ? null : nfe.NFe.Emitente.Fone.Substring(3),
                InscricaoEstadualEmitente = nfe.NFe.Emitente.IE,
                UfEmitente = nfe.NFe.Emitente.UF,
                Quantidade = nfe.Produtos.Sum(x => Convert.ToDecimal(x.qCom.Replace(".", ","))),
                CPFCNPJTransportador =
                    string.IsNullOrEmpty(nfe.NFe.Transportador.CNPJ)
                        ? nfe.NFe.Transportador.CPF
                        : nfe.NFe.Transportador.CNPJ,
                Tranportador = nfe.NFe.Transportador.xNome,
                BairroTransportador = nfe.NFe.Transportador.xBairro,
                CidadeTransportadora = nfe.NFe.Transportador.xMun,
                EnderecoTransportador = nfe.NFe.Transportador.xLgr,
                UfTransportador = nfe.NFe.Transportador.UF,
                Obs = nfe.NFe.infCpl,
                AliquotaFunrural = entidadeCliente.AliquotaFunrural,
                AliquotaSenar = 0,
                AliquotaTributosNf = 0,
                BaseIcms = Convert.ToDecimal(nfe.NFe.Total.vBC.Replace(".", ",")),
                ValorBaseIss = Convert.ToDecimal(nfe.NFe.Total.vBC.Replace(".", ",")),
                BaseIcmsSubst = Convert.ToDecimal(nfe.NFe.Total.vBCST.Replace(".", ",")),
                ValorCofins = Convert.ToDecimal(nfe.NFe.Total.vCOFINS.Replace(".", ",")),
                ValorPIS = Convert.ToDecimal(nfe.NFe.Total.vPIS.Replace(".", ",")),
                ValorDesconto = Convert.ToDecimal(nfe.NFe.Total.vDesc.Replace(".", ",")),
                ValorFrete = Convert.ToDecimal(nfe.NFe.Total.vFrete.Replace(".", ",")),
                ValorIpi = Convert.ToDecimal(nfe.NFe.Total.vIPI.Replace(".", ",")),
                ValorIss = 0,
                ValorOutras =
                    Convert.ToDecimal(nfe.NFe.Total.vOutro.Replace(".", ",")),
                ValorIcms = Convert.ToDecimal(nfe.NFe.Total.vICMS.Replace(".", ",")),
                ValorProdutos = Convert.ToDecimal(nfe.NFe.Total.vProd.Replace(".", ",")),
                ValorSeguro = Convert.ToDecimal(nfe.NFe.Total.vSeg.Replace(".", ",")),
                ValorFunrural = entidadeCliente.AliquotaFunrural * Convert.ToDecimal(nfe.NFe.Total.vBC.Replace(".", ",")),
                ValorTributosNf =
                    Convert.ToDecimal(nfe.NFe.Total.vCOFINS.Replace(".", ",")) +
                    Convert.ToDecimal(nfe.NFe.Total.vPIS.Replace(".", ",")) +
                    Convert.ToDecimal(nfe.NFe.Total.vIPI.Replace(".", ",")) +
                    Convert.ToDecimal(nfe.NFe.Total.vICMS.Replace(".", ",")),
                ValorTotal = Convert.ToDecimal(nfe.NFe.Total.vTotal.Replace(".", ",")),
                Emissao = notaFiscal.DataEmissao,
                Saida = notaFiscal.DataSaida,
                HoraSaida = nfe.NFe.hEmi.ToString(),
                DataProtocoloNfe = notaFiscal.DataProtocoloNfe,
                ChaveNfe = notaFiscal.ChaveEletronica,
                PesoBruto = string.IsNullOrEmpty(nfe.Transportador.VolTransp.PesoBruto) ? decimal.Zero : Convert.ToDecimal(nfe.Transportador.VolTransp.PesoBruto.Replace(".", ",")),
                PesoLiquido = string.IsNullOrEmpty(nfe.Transportador.VolTransp.PesoLiquido) ? decimal.Zero : Convert.ToDecimal(nfe.Transportador.VolTransp.PesoLiquido.Replace(".", ",")),
                Marca = nfe.Transportador.VolTransp.Marca,
                Especie = nfe.Transportador.VolTransp.Especie,
                ValorIcmsSubst = string.IsNullOrEmpty(nfe.NFe.Total.vST) ? decimal.Zero : Convert.ToDecimal(nfe.NFe.Total.vST.Replace(".", ",")),
                CodigoOperacao = Convert.ToInt32(nfe.NFe.TpNF),
            };
        }

        #endregion

        #region Calculo Fust Funttel

        /// <summary>
        /// Only notes with Sintegra code 62 get FUST and Funttel. For any other code the six fields
        /// are set to zero. For code 62, the item's CME, its PIS/COFINS base and its current values
        /// go to FustFunttelServico, and all six results are copied back. The change stays in
        /// memory; AtualizarImpostosFusteFunttelItemNota writes it. The CME must be set, because
        /// .Value is read.
        /// </summary>
        private void CalcularFUSTeFunttel(NotaFiscal nota, NotaFiscalItem item)
        {
            if (nota.CodigoSintegra != 62)
            {
                item.AliquotaFust = 0;
                item.ValorBaseFust = 0;
                item.ValorFust = 0;
                item.AliquotaFunttel = 0;
                item.ValorBaseFunttel = 0;
                item.ValorFunttel = 0;
                return;
            }

            var dadosFustFunttel = new DadosFustFunttel()
            {
                ValorBaseFust = item.ValorBaseFust,
                ValorFust = item.ValorFust,
                ValorBaseFunttel = item.ValorBaseFunttel,
                ValorFunttel = item.ValorFunttel
            };

            var calcFustFunttel = _fustFunttelServico.Calcular(item.CodigoCme.Value, item.ValorBasePisCofins,
                dadosFustFunttel);

            item.AliquotaFust = calcFustFunttel.AliquotaFust;
            item.ValorBaseFust = calcFustFunttel.ValorBaseFust;
            item.ValorFust = calcFustFunttel.ValorFust;
            item.AliquotaFunttel = calcFustFunttel.AliquotaFunttel;
            item.ValorBaseFunttel = calcFustFunttel.ValorBaseFunttel;
            item.ValorFunttel = calcFustFunttel.ValorFunttel;

        }

        /// <summary>
        /// Writes the header totals of FUST and Funttel, formatted by FormatarValorBanco, into
        /// TBL_NOTAS_FATURAMENTO.
        /// </summary>
        private void AtualizarImpostosFusteFunttelNota(NotaFiscal nota)
        {
            var sql = new StringBuilder("UPDATE TBL_NOTAS_FATURAMENTO ");
            sql.Append("  SET  VL_FUST = " + nota.ValorTotalFust.FormatarValorBanco() + ", VL_FUNTTEL = " + nota.ValorTotalFunttel.FormatarValorBanco() + " ");
            sql.Append(string.Format("WHERE CD_LANCAMENTO = {0}", nota.Codigo));

            _repositorioBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Writes the six FUST and Funttel fields of a single item, keyed by note and item.
        /// </summary>
        private void AtualizarImpostosFusteFunttelItemNota(NotaFiscalItem item)
        {
            var sql = new StringBuilder("UPDATE TBL_NOTAS_FATURAMENTO_ITENS ");
            sql.Append("  SET  AL_FUST = " + item.AliquotaFust.FormatarValorBanco() + ", VL_BASE_FUST = " + item.ValorBaseFust.FormatarValorBanco() + ", VL_FUST = " + item.ValorFust.FormatarValorBanco() + ", ");
            sql.Append("       AL_FUNTTEL = " + item.AliquotaFunttel.FormatarValorBanco() + ", VL_BASE_FUNTTEL = " + item.ValorBaseFunttel.FormatarValorBanco() + ", VL_FUNTTEL = " + item.ValorFunttel.FormatarValorBanco() + " ");
            sql.Append(string.Format("WHERE CD_LANCAMENTO = {0} AND CD_ITEM = {1}", item.CodigoLancamento, item.CodigoItem));

            _repositorioBase.ExecutarComando(sql.ToString());
        }

        #endregion

        #region Notas de serviço
        /// <summary>
        /// Runs the rule engine on one service-note row and saves the row it returns. The engine
        /// works on a list of objects, so the row is wrapped in a list and the first result is
        /// taken back.
        /// </summary>
        public void RecalcularRegraServico(int codigoLancamento, int codigoItem)
        {
            var buscaFaturamento = new BuscaFaturamentoServico(IoC.Kernel.Get<BancoContexto>());
            var notaFiscalServico = new List<NotaFiscalServico> { buscaFaturamento.ObterNotaFiscalServico(codigoLancamento, codigoItem) };
            var calculo = new RegraMatematicaServico().CalcularRegra<NotaFiscalServico>(notaFiscalServico.Cast<object>().ToList());
            var regras = calculo.Cast<NotaFiscalServico>().ToList();
            var regra = regras.FirstOrDefault();

            buscaFaturamento.AtualizarNotaFiscalServico(regra);

        }
        #endregion

        #region Redimencao

        /// <summary>
        /// Recalculates one item and saves it, then reloads every item from the database, so the
        /// totals include the value just written.
        /// </summary>
        public void CalcularImpostosItem(int codigoLancamento, int codigoItem)
        {
            var nota = _notaVendaRepositorio.ObterNotaVenda(codigoLancamento);
            var item = _notaVendaRepositorio.ObterItemNotaVenda(codigoLancamento, codigoItem);

            CalcularFUSTeFunttel(nota, item);
            AtualizarImpostosFusteFunttelItemNota(item);

            var itens = _notaVendaRepositorio.ObterNotaVendaItens(codigoLancamento);
            CalcularTotaisImpostos(nota, itens);
        }

        /// <summary>
        /// Recalculates and saves every item, then builds the totals from the same in-memory items
        /// without reloading them.
        /// </summary>
        public void RecalcularImpostos(int codigoLancamento)
        {
            var nota = _notaVendaRepositorio.ObterNotaVenda(codigoLancamento);
            var itens = _notaVendaRepositorio.ObterNotaVendaItens(codigoLancamento);

            foreach (var item in itens)
            {
                CalcularFUSTeFunttel(nota, item);
                AtualizarImpostosFusteFunttelItemNota(item);
            }

            CalcularTotaisImpostos(nota, itens);
        }

        /// <summary>
        /// Sums FUST and Funttel over the items it is given and saves them on the header. Example:
        /// items with FUST 1.00 and 2.50 give 3.50. Callers must pass items that are already
        /// recalculated, because nothing is recomputed here.
        /// </summary>
        public void CalcularTotaisImpostos(NotaFiscal nota, IEnumerable<NotaFiscalItem> itens)
        {
            nota.ValorTotalFust = itens.Sum(i => i.ValorFust);
            nota.ValorTotalFunttel = itens.Sum(i => i.ValorFunttel);

            AtualizarImpostosFusteFunttelNota(nota);

        }

        #endregion

        /// <summary>
        /// Verifica o tipo de importação para poder se preencher corretamente a tabela de DANFE
        /// </summary>
        /// <param name="xml">Xml a ser verificado</param>
        /// <param name="codigolancamento">Código do lançamento a ser buscada as informações</param>
        public TipoNota GeraDadosDanfeAtravesXml(XDocument xml, int codigolancamento, int codigoUsuarioLogado)
        {
            var nfe = new ImportarNFe();
            nfe.LerXml(xml);
            // LerXml fills NFe only for a product note. Otherwise the service reprint handles the
            // same XML.
            if (nfe.NFe != null)
            {
                PopularDanfeComDadosDoXml(nfe, codigolancamento, codigoUsuarioLogado);
                return TipoNota.Faturamento;
            }

            _reimpressaoDanfeServico.GeraDadosDanfeAtravesXml(xml, codigolancamento, codigoUsuarioLogado);
            return TipoNota.Servico;
        }
    }
}
