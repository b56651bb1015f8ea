/*
 * Imports price-table items from a semicolon-separated text stream and looks up price-table items
 * for invoicing. GravarTabelaServico records the user and a timestamp in fields, splits the stream
 * into lines and turns each line into a detail item. It then inserts or updates each item whose
 * table exists. Invoice lookups try an explicit table first, then the customer's table. Each
 * lookup matches first on payment form or carteira, then on a row with neither. The remaining
 * public members pass straight through to the price-table repository.
 */
using Mivorio.Empresarial.DBO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Estoque
{
    public class TabelaPrecoServico
    {
        #region Variáveis
        private readonly Repositorio.Estoque.EstoqueRepositorio _estoqueRepositorio;
        private readonly Repositorio.Cadastros.EntidadeRepositorio _entidadeRepositorio;
        private readonly Repositorio.Estoque.TabelaPrecoRepositorio _tabelaPrecoRepositorio;
        /// <summary>
        /// Both fields are set at the start of GravarTabelaServico and read by the line parsers,
        /// which stamp every imported item with the same user and instant.
        /// </summary>
        private int _codigoUsuario;
        private DateTime _dataLancamento;
        #endregion

        public TabelaPrecoServico(IRepositorioBase repositorioBase)
        {
            _estoqueRepositorio = new Repositorio.Estoque.EstoqueRepositorio(repositorioBase);
            _entidadeRepositorio = new Repositorio.Cadastros.EntidadeRepositorio(repositorioBase);
            _tabelaPrecoRepositorio = new Repositorio.Estoque.TabelaPrecoRepositorio(repositorioBase);
        }

        /// <summary>
        /// Blank or whitespace-only text gives null. Anything else is trimmed and must parse as an
        /// int, or Convert throws.
        /// </summary>
        private static int? ConverterCodigoOpcional(string valor)
        {
            return string.IsNullOrWhiteSpace(valor) ? null : Convert.ToInt32(valor.Trim());
        }

        /// <summary>
        /// Blank text gives 0 rather than null, so a missing optional value is stored as zero.
        /// </summary>
        private static decimal ConverterValorOpcional(string valor)
        {
            return string.IsNullOrWhiteSpace(valor) ? 0m : Convert.ToDecimal(valor.Trim());
        }

        private static string ConverterTextoOpcional(string valor)
        {
            return string.IsNullOrWhiteSpace(valor) ? null : valor.Trim();
        }

        /// <summary>
        /// This is the full layout of 17 fields: 0 table, 1 material, 2 description, 3 unit, 4
        /// payment form, 5 unit price, then 6 to 16 optional codes, percentages, values and
        /// discount texts. Fields 0, 1 and 5 are required and are parsed without trimming. A line
        /// with 7 to 16 fields throws on the first missing index.
        /// </summary>
        private Entities.Estoque.TabelaPreco.DetalhamentoItem ObterDetalhamentoItem(string[] coluna)
        {
            return new Entities.Estoque.TabelaPreco.DetalhamentoItem
            {
                CodigoTabela = Convert.ToInt32(coluna[0]),
                CodigoMaterial = Convert.ToInt32(coluna[1]),
                DescricaoMaterial = coluna[2].ToString(),
                DescricaoUnidade = coluna[3].ToString(),
                CodigoFormaPagamento = ConverterCodigoOpcional(coluna[4]),
                ValorUnitario = Convert.ToDecimal(coluna[5]),
                CodigoItem = OberCodigoItem(Convert.ToInt32(coluna[0])),
                CodigoCarteira = ConverterCodigoOpcional(coluna[6]),
                CodigoMoeda = ConverterCodigoOpcional(coluna[7]),
                PercentualComissao = ConverterValorOpcional(coluna[8]),
                ValorCusto = ConverterValorOpcional(coluna[9]),
                ValorMargem = ConverterValorOpcional(coluna[10]),
                PercentualLucroEstimado = ConverterValorOpcional(coluna[11]),
                PercentualLucroMinimoEstimado = ConverterValorOpcional(coluna[12]),
                ValorBaseTabela = ConverterValorOpcional(coluna[13]),
                DescontoAdicional = ConverterTextoOpcional(coluna[14]),
                DescontoPromocional = ConverterTextoOpcional(coluna[15]),
                ValorMinimo = ConverterValorOpcional(coluna[16]),
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario,
                DataCadastro = _dataLancamento,
                DataAtualizacao = _dataLancamento,
            };
        }

        /// <summary>
        /// This short layout is used for lines of exactly six fields. The commission, cost, margin
        /// and discount fields keep their defaults.
        /// </summary>
        private Entities.Estoque.TabelaPreco.DetalhamentoItem ObterDetalhamentoItemParcial(string[] coluna)
        {
            return new Entities.Estoque.TabelaPreco.DetalhamentoItem
            {
                CodigoTabela = Convert.ToInt32(coluna[0]),
                CodigoMaterial = Convert.ToInt32(coluna[1]),
                DescricaoMaterial = coluna[2].ToString(),
                DescricaoUnidade = coluna[3].ToString(),
                CodigoFormaPagamento = ConverterCodigoOpcional(coluna[4]),
                ValorUnitario = Convert.ToDecimal(coluna[5]),
                CodigoItem = OberCodigoItem(Convert.ToInt32(coluna[0])),
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario,
                DataCadastro = _dataLancamento,
                DataAtualizacao = _dataLancamento,
            };
        }
        /// <summary>
        /// Asks the repository for the next item code for the given table code, making one query
        /// per parsed line.
        /// </summary>
        private int OberCodigoItem(int codigoLancamento) => _estoqueRepositorio.ObterCodigoProximoItem(codigoLancamento);

        /// <summary>
        /// The field count alone picks the layout: exactly 6 fields uses the short builder, and any
        /// other count uses the full one. Lines are not trimmed, so a trailing semicolon adds an
        /// empty field. For example, six values plus a trailing ';' gives 7 fields and goes to the
        /// full builder.
        /// </summary>
        private List<Entities.Estoque.TabelaPreco.DetalhamentoItem> ObterDetalhamento(string[] arquivo)
        {
            var listaDetalhamento = new List<Entities.Estoque.TabelaPreco.DetalhamentoItem>();
            foreach (var linha in arquivo.ToList())
            {
                var coluna = linha.Split(';');
                if (coluna.Length == 6)
                {
                    listaDetalhamento.Add(ObterDetalhamentoItemParcial(coluna));
                }
                else
                {
                    listaDetalhamento.Add(ObterDetalhamentoItem(coluna));
                }
            }
            return listaDetalhamento;
        }

        private bool ValidaExistenciaTabela(int codigoTabela) => _estoqueRepositorio.ValidaExistenciaCriado(codigoTabela);

        private int? BuscarUltimoItemTabelaPrecoItem(int codigoTabela) => _estoqueRepositorio.UltimoItemTabelaPrecoItem(codigoTabela);

        /// <summary>
        /// First looks for a row matching table and material with either the payment form or the
        /// carteira. Only when none is found does it fall back to the generic row whose payment
        /// form and carteira are both null.
        /// </summary>
        private Entities.Estoque.TabelaPreco.DadosTabelaPrecoItens ObterTabelaPrecoItem(int codigoTabelaPreco, int codigoProduto, int codigoFormaPagamento, int codigoCarteira)
        {
            var tabelaPreco = _estoqueRepositorio.BuscarDadosTabelaPrecoItens($@"CD_TABELA_PRECO = {codigoTabelaPreco} AND CD_MATERIAL = {codigoProduto} AND(CD_FORMA_PAGAMENTO = {codigoFormaPagamento} OR CD_CARTEIRA = {codigoCarteira})");

            return tabelaPreco ?? _estoqueRepositorio.BuscarDadosTabelaPrecoItens($@"CD_TABELA_PRECO = {codigoTabelaPreco} AND CD_MATERIAL = {codigoProduto} AND CD_FORMA_PAGAMENTO IS NULL AND CD_CARTEIRA IS NULL");
        }

        /// <summary>
        /// The customer's own table code wins. If it is null, the entity-table lookup by filial,
        /// empresa and customer is used. With no table at all, the result is null and no items are
        /// queried.
        /// </summary>
        private Entities.Estoque.TabelaPreco.DadosTabelaPrecoItens ObterTabelaPrecoItemEntidade(int codigoCliente, int codigoEmpresa, int codigoFilial, int codigoProduto, int codigoFormaPagamento, int codigoCarteira)
        {
            var codigoTabelaPrecoEntidade = _entidadeRepositorio.ObterEntidade(codigoCliente).CodigoTabelaPreco ??
                                            (_estoqueRepositorio.BuscarDadosEntidadesTabelaPreco(codigoFilial, codigoEmpresa, codigoCliente)?.CodigoTabelaPreco);

            return codigoTabelaPrecoEntidade != null
                        ? ObterTabelaPrecoItem(codigoTabelaPrecoEntidade.Value, codigoProduto, codigoFormaPagamento, codigoCarteira)
                        : null;
        }

        #region Métodos Públicos

        /// <summary>
        /// Carriage returns are removed and empty lines dropped before parsing, so both CRLF and LF
        /// files are read the same way. Items whose table does not exist are skipped without error.
        /// </summary>
        public void GravarTabelaServico(StreamReader streamReader, int codigoUsuario)
        {
            _codigoUsuario = codigoUsuario;
            _dataLancamento = System.DateTime.Now;

            var listaDetalhamento = ObterDetalhamento(
                            streamReader.ReadToEnd()
                            .Replace("\r", "")
                            .Split(('\n'))
                            .Where(x => !string.IsNullOrEmpty(x.ToString()))
                            .ToArray());

            foreach (var item in listaDetalhamento)
            {
                if (ValidaExistenciaTabela(item.CodigoTabela))
                {
                    // An existing item is matched on table, material and payment form; when one is
                    // found, only its unit price is updated.
                    var itemDetalhamento = _estoqueRepositorio.BuscarTabelaPrecoItensImportacao(item.CodigoTabela, item.CodigoMaterial, item.CodigoFormaPagamento);
                    if (itemDetalhamento == null)
                    {
                        // The new item number is the table's last item plus one. With no items,
                        // GetValueOrDefault gives 0, so the first item is 1.
                        _estoqueRepositorio.Inserir(item, BuscarUltimoItemTabelaPrecoItem(item.CodigoTabela).GetValueOrDefault() + 1);
                    }
                    else
                    {
                        _estoqueRepositorio.AlterarItemTabelaPreco(itemDetalhamento.CodigoTabela, itemDetalhamento.CodigoItem, item.ValorUnitario);
                    }
                }
            }

        }

        /// <summary>
        /// Text that parses as an int selects that table, falling back to the customer's table when
        /// it has no matching item. Any other text, such as an empty string, goes straight to the
        /// customer's table.
        /// </summary>
        public Entities.Estoque.TabelaPreco.DadosTabelaPrecoItens ObterTabelaPrecoItemNotaFiscal(string codigoTabelaPreco, int codigoCliente, int codigoEmpresa, int codigoFilial, int codigoProduto, int codigoFormaPagamento, int codigoCarteira)
        {
            if (int.TryParse(codigoTabelaPreco, out _))
            {
                var dadosTabelaPrecoItens = ObterTabelaPrecoItem(Convert.ToInt32(codigoTabelaPreco), codigoProduto, codigoFormaPagamento, codigoCarteira);
                return dadosTabelaPrecoItens ?? ObterTabelaPrecoItemEntidade(codigoCliente, codigoEmpresa, codigoFilial, codigoProduto, codigoFormaPagamento, codigoCarteira);
            }
            else
            {
                return ObterTabelaPrecoItemEntidade(codigoCliente, codigoEmpresa, codigoFilial, codigoProduto, codigoFormaPagamento, codigoCarteira);
            }
        }

        public Entities.Estoque.TabelaPreco.TabelaPreco ObterTabelaPreco(int codigo) => _tabelaPrecoRepositorio.ObterTabelaPreco(codigo);
        /// <summary>
        /// Matches on table and material only, ignoring payment form and carteira;
        /// GravarTabelaPrecoItem uses it to detect existing rows.
        /// </summary>
        public Entities.Estoque.TabelaPreco.TabelaPrecoItem ObterTabelaPrecoItem(int codigoTabelaPreco, int codigoProduto) => _tabelaPrecoRepositorio.ObterTabelaPrecoItem($@"CD_TABELA_PRECO = {codigoTabelaPreco} AND CD_MATERIAL = {codigoProduto}");
        public void AtualizarTabelaPrecoItem(Entities.Estoque.TabelaPreco.TabelaPrecoItem tabelaPrecoItem) => _tabelaPrecoRepositorio.AtualizarEntidade(tabelaPrecoItem, $@"CD_TABELA_PRECO = {tabelaPrecoItem.CodigoTabelaPreco} AND CD_ITEM = {tabelaPrecoItem.CodigoItem}");
        public void InserirTabelaPrecoItem(Entities.Estoque.TabelaPreco.TabelaPrecoItem tabelaPrecoItem) => _tabelaPrecoRepositorio.CadastrarEntidade(tabelaPrecoItem);
        public List<Entities.Estoque.TabelaPreco.TabelaPreco> ObterTabelasPrecos() => _tabelaPrecoRepositorio.ObterTabelasPrecos();
        /// <summary>
        /// Inserts only when no item exists for the table and material; an existing item is left
        /// unchanged.
        /// </summary>
        public void GravarTabelaPrecoItem(Entities.Estoque.TabelaPreco.TabelaPrecoItem tabelaPrecoItem) 
        {
            if (ObterTabelaPrecoItem(tabelaPrecoItem.CodigoTabelaPreco, tabelaPrecoItem.CodigoMaterial) == null)
                _tabelaPrecoRepositorio.GravarTabelaPrecoItem(tabelaPrecoItem);
        }
        public int ObterProximoCodigoItemTabelaPrecoItem(int codigoTabelaPreco) =>_tabelaPrecoRepositorio.ObterProximoCodigoItemTabelaPrecoItem(codigoTabelaPreco);
        #endregion
    }
}
