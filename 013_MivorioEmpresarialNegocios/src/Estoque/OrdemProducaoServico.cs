using Ninject;
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Estoque.Industria;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Industria;
using Mivorio.Empresarial.Negocios.Estoque.Industria;
using LinqToDB;
using LancamentoContabil = Mivorio.Empresarial.BD.Tabelas.Estoque.Industria.LancamentoContabil;

namespace Mivorio.Empresarial.Negocios.Estoque
{
    public class OrdemProducaoServico
    {
        /// <summary>
        /// Atributo Privado da Classe BancoContexto
        /// </summary>
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Atributo Privado que armazena o Código do Usuario
        /// </summary>
        private readonly int _codigoUsuario;
        /// <summary>
        /// Atributo privado que armazena o código da filial
        /// </summary>
        private readonly int _codigoFilial;
        /// <summary>
        /// Atributo privado que armazena o código da empresa
        /// </summary>
        private readonly int _codigoEmpresa;
        /// <summary>
        /// Atributo privado da Classe RepositorioBase
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;

        private readonly BuscaOrdemProducaoServico _buscaOrdemProducaoServico;
        /// <summary>
        /// Construtor da Classe OrdemProducaoServico
        /// Parametros de entrada desta classe são codigoUsuario, codigoFilial, codigoEmpresa e repositorioBase
        /// </summary>
        public OrdemProducaoServico(int codigoUsuario, int codigoFilial, int codigoEmpresa,
            IRepositorioBase repositorioBase)
        {
            // The context is resolved from the kernel, while the search service gets its own
            // context resolved separately.
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _codigoUsuario = codigoUsuario;
            _codigoFilial = codigoFilial;
            _codigoEmpresa = codigoEmpresa;
            _repositorioBase = repositorioBase;

            _buscaOrdemProducaoServico = new BuscaOrdemProducaoServico(IoC.Kernel.Get<BancoContexto>());
        }

        /// <summary>
        /// Metodo que busca se na tabela material se o campo e Servico = true
        /// Retorna um valor Booleano verdadeiro nesse caso.
        /// </summary>
        /// <returns>Retorna o valor do campo servico se for true e
        /// se false nao for referente a um servico.
        /// </returns>
        public bool BuscarTipoMaterial(int codigoMaterial)
        {
            // This reads Servico from BuscarMaterial, which returns null when no material has the
            // given code.
            return BuscarMaterial(codigoMaterial).Servico;
        }

        public OrdemProducao BuscarOrdemDeProducao(int codigoOrdem)
        {
            return _contexto.OrdemProducao.Where(ordem => ordem.Codigo == codigoOrdem).FirstOrDefault();
        }

        public List<MaterialConsumo> BuscarOrdemProducaoConsumo(int codigoItemProduzido, int codigoOrdem)
        {
            return _contexto.MaterialConsumo.Where(material => material.CodigoItemProduzido == codigoItemProduzido &&
                material.CodigoLancamento == codigoOrdem).ToList();
        }

        /// <summary>
        /// Buscar todos os materiais produzidos na ordem a partir do código da ordem.
        /// </summary>
        public List<OrdemProducaoProdutoProduzido> BuscarMaterialProduzido(int codigoOrdem)
        {
            return _contexto.OrdemProducaoProdutoProduzido.Where(produto =>
                produto.CodigoEntrada == codigoOrdem).ToList();
        }

        public decimal BuscarQuantidadeMaterialProduzido(int codigoOrdem, int codigoMaterial)
        {
            // Only the first matching row is read. When the order has no row for the material, the
            // decimal default of 0 is returned.
            return _contexto.OrdemProducaoProdutoProduzido.Where(produto => produto.CodigoEntrada == codigoOrdem
            && produto.CodigoMaterial == codigoMaterial).Select(produto => produto.QuantidadeProduzida).FirstOrDefault();
        }

        public int BuscarUltimoItemProduzido(int codigoOrdem)
        {
            // This returns the number of produced rows for the order, not the largest CodigoItem.
            return _contexto.OrdemProducaoProdutoProduzido.Where(item => item.CodigoEntrada == codigoOrdem).Select(item => item.CodigoItem).Count();
        }
        
        /// <summary>
        /// Buscar o lote do material
        /// </summary>
        public Lote BuscaLoteMaterial(int codigoLote)
        {
            return _contexto.Lotes.Where(lote => lote.CodigoLote == codigoLote).FirstOrDefault();
        }

        public Material BuscarMaterial(int codigoMaterial)
        {
            return _contexto.Materiais.Where(material => material.Codigo == codigoMaterial).FirstOrDefault();
        }

        public List<MateriaisFichaTecnica> BuscarMateriasFichaTecnica(int codigoMaterial)
        {
            return _contexto.MateriaisFichasTecnicas.Where(materiais => materiais.CodigoMaterial == codigoMaterial).ToList();
        }

        /// <summary>
        /// Metodo que retorna uma lista de ordens filhas pendentes
        /// </summary>
        public List<int> BuscarOrdensFilhasPendentes(int codigoOrdemPrincipal)
        {
            // Only child orders still in production status are returned, and only their codes.
            return _contexto.OrdemProducao.Where(ordem => ordem.CodigoOrdemPrincipal == codigoOrdemPrincipal &&
            ordem.Status == (int)EOrdemProducaoStatus.Producao).Select(ordem => ordem.Codigo).ToList();
        }
        /// <summary>
        /// This returns the first technical sheet row found for the material, with no ordering
        /// applied.
        /// </summary>
        public MateriaisFichaTecnica BuscarProdutoPai(int codigoMaterial)
        {
            return _contexto.MateriaisFichasTecnicas.Where(materiais => materiais.CodigoMaterial == codigoMaterial).FirstOrDefault();
        }

        public OrdemProducaoCustosAgregados BuscarCustoAgregadoCompleto(int codigoCusto)
        {
            return _contexto.OrdemProducaoCustosAgregados.Where(custoAgregado => custoAgregado.cdCusto == codigoCusto).FirstOrDefault();
        }

        /// <summary>
        /// Insere a entidade de OrdemProducao no banco de dados e devolve o codigo inserido
        /// </summary>
        public int InserirOrdemProducao(OrdemProducao ordemProducao)
        {
            // This returns the identity generated for the new order row.
            return _contexto.OrdemProducao.
                Value(v => v.CodigoCliente, ordemProducao.CodigoCliente).
                Value(v => v.Status, ordemProducao.Status).
                Value(v => v.CodigoUsuario, ordemProducao.CodigoUsuario).
                Value(v => v.CodigoUsuarioAtualizou, ordemProducao.CodigoUsuarioAtualizou).
                Value(v => v.DataAtualizacao, ordemProducao.DataAtualizacao).
                Value(v => v.CodigoFilial, ordemProducao.CodigoFilial).
                Value(v => v.DataCadastro, ordemProducao.DataCadastro).
                Value(v => v.DataEntrada, ordemProducao.DataEntrada).
                Value(v => v.DataFinalizacao, ordemProducao.DataFinalizacao).
                Value(v => v.Observacao, ordemProducao.Observacao).
                Value(v => v.ValorOrdem, ordemProducao.ValorOrdem).
                Value(v => v.Comentarios, ordemProducao.Comentarios).
                Value(v => v.NumeroRegistroBloqueadoEdicao, ordemProducao.NumeroRegistroBloqueadoEdicao).
                Value(v => v.UsuarioEditandoRegistro, ordemProducao.UsuarioEditandoRegistro).
                Value(v => v.LancamentoOrigem, ordemProducao.LancamentoOrigem).
                Value(v => v.DataHoraLancamento, ordemProducao.DataHoraLancamento).
                Value(v => v.Parcial, ordemProducao.Parcial).
                Value(v => v.OrdemAnterior, ordemProducao.OrdemAnterior).
                Value(v => v.ReprocessamentoMaterial, ordemProducao.ReprocessamentoMaterial).
                Value(v => v.CodigoOrdemPrincipal, ordemProducao.CodigoOrdemPrincipal).
                Value(v => v.CodigoEmpresa, ordemProducao.CodigoEmpresa).
                InsertWithInt32Identity() ?? 0;
        }
        /// <summary>
        /// Insere a entidade de OrdemProducaoProdutoProduzido no banco de dados
        /// </summary>
        public void InserirOrdemProducaoProdutoProduzido(OrdemProducaoProdutoProduzido ordemProducaoProdutoProduzido)
        {
            _contexto.OrdemProducaoProdutoProduzido.
                Value(v => v.CodigoEntrada, ordemProducaoProdutoProduzido.CodigoEntrada).
                Value(v => v.CodigoMaterial, ordemProducaoProdutoProduzido.CodigoMaterial).
                Value(v => v.CodigoItem, ordemProducaoProdutoProduzido.CodigoItem).
                Value(v => v.CodigoLote, ordemProducaoProdutoProduzido.CodigoLote).
                Value(v => v.DescricaoMaterial, ordemProducaoProdutoProduzido.DescricaoMaterial).
                Value(v => v.DescricaoUnidade, ordemProducaoProdutoProduzido.DescricaoUnidade).
                Value(v => v.QuantidadeProduzida, ordemProducaoProdutoProduzido.QuantidadeProduzida).
                Value(v => v.DataCadastro, ordemProducaoProdutoProduzido.DataCadastro).
                Value(v => v.DataAtualizacao, ordemProducaoProdutoProduzido.DataAtualizacao).
                Value(v => v.TotalCustoConsumo, ordemProducaoProdutoProduzido.TotalCustoConsumo).
                Value(v => v.ValorUnitarioCustoConsumo, ordemProducaoProdutoProduzido.ValorUnitarioCustoConsumo).
                Value(v => v.QuantidadeSolicitada, ordemProducaoProdutoProduzido.QuantidadeSolicitada).
                Value(v => v.AlturaItem, ordemProducaoProdutoProduzido.AlturaItem).
                Value(v => v.LarguraItem, ordemProducaoProdutoProduzido.LarguraItem).
                Value(v => v.CodigoAlmoxarifado, ordemProducaoProdutoProduzido.CodigoAlmoxarifado).
                Value(v => v.CodigoUsuario, ordemProducaoProdutoProduzido.CodigoUsuario).
                Value(v => v.CodigoUsuarioAtualizou, ordemProducaoProdutoProduzido.CodigoUsuario).
                Insert();
        }

        /// <summary>
        /// Metodo para inserir os produtos consumidos
        /// </summary>
        public void InserirOrdemProducaoConsumo(MaterialConsumo ordemProducaoConsumo)
        {
            _contexto.MaterialConsumo.
                Value(v => v.CodigoItem, ordemProducaoConsumo.CodigoItem).
                Value(v => v.CodigoLancamento, ordemProducaoConsumo.CodigoLancamento).
                Value(v => v.CodigoMaterial, ordemProducaoConsumo.CodigoMaterial).
                Value(v => v.CodigoItemProduzido, ordemProducaoConsumo.CodigoItemProduzido).
                Value(v => v.NumeroQuantidadeApontada, ordemProducaoConsumo.NumeroQuantidadeApontada).
                Value(v => v.NumeroQuantidadeFichaTecnica, ordemProducaoConsumo.NumeroQuantidadeFichaTecnica).
                Value(v => v.DescricaoMaterial, ordemProducaoConsumo.DescricaoMaterial).
                Value(v => v.DescricaoUnidade, ordemProducaoConsumo.DescricaoUnidade).
                Value(v => v.CodigoUsuario, ordemProducaoConsumo.CodigoUsuario).
                Value(v => v.CodigoUsuarioAtualizou, ordemProducaoConsumo.CodigoUsuario).
                Value(v => v.DataCadastro, ordemProducaoConsumo.DataCadastro).
                Value(v => v.DataAtualizacao, ordemProducaoConsumo.DataAtualizacao).
                Value(v => v.ValorTotalQuantidadeApontada, ordemProducaoConsumo.ValorTotalQuantidadeApontada).
                Value(v => v.CodigoLote, ordemProducaoConsumo.CodigoLote).
                Value(v => v.CodigoAlmoxarifado, ordemProducaoConsumo.CodigoAlmoxarifado).Insert();
        }
        /// <summary>
        /// Busca a ultima ordem gerada
        /// </summary>
        public int BuscarUltimaOrdemGerada()
        {
            // This returns the highest order code in the whole table, across every company and
            // branch, not just the last one this instance inserted.
            return _contexto.OrdemProducao.Select(ordem => ordem.Codigo).Max();
        }

        /// <summary>
        /// Busca o ultimo produto produzido na ordem
        /// </summary>
        public int BuscarUltimoProdutoProduzido()
        {
            // This is the highest code across all produced items, not limited to one order.
            return _contexto.OrdemProducaoProdutoProduzido.Select(produtoProduzido => produtoProduzido.Codigo).Max();
        }

        /// <summary>
        /// Busca o ultimo produto consumido
        /// </summary>
        public int BuscarUltimoProdutoConsumo()
        {
            // This is the highest code across all consumption rows, not limited to one order.
            return _contexto.MaterialConsumo.Select(produtoConsumo => produtoConsumo.Codigo).Max();
        }

        /// <summary>
        /// Métoto refeitor do método que valida o estoque da ordem de produção. O método refeitor, tentar rastrear a fonte do estoque da ordem de produção, já que se for lote,
        /// não pode pegar o estoque total do produto, então se for controlado por lote, temos que buscar o estoque das ordens de produção pendentes
        /// pelo lote do material controlado, o mesmo vale se for material, sendo assim, a regra segue.
        /// </summary>
        public OrdemProducaoPendente ValidarEstoqueDisponivelOrdemProducao(int codigoOrdemProducao, int codigoMaterial, int codigoItem,
            int quantidadeConsumoAtual, bool controlaLote, int codigoLote)
        {
            var ordemProducaoPendente = new OrdemProducaoPendente();

            // When the material is lot controlled, the pending quantity is summed only for that
            // lot. Otherwise it is summed across the whole material, because the total stock of a
            // lot-controlled product does not reflect what one lot can supply.
            ordemProducaoPendente.EstoqueOrdemProducaoPendente = controlaLote
                ? _buscaOrdemProducaoServico.BuscarMateriaisConsumoOrdensProducaoPendenteLote(codigoMaterial, codigoLote).Sum(x => x.NumeroQuantidadeApontada)
                : _buscaOrdemProducaoServico.BuscarMateriaisConsumoOrdensProducaoPendente(codigoMaterial).Sum(x => x.NumeroQuantidadeApontada);

            // The available stock follows the same rule: lot-controlled materials use the lot
            // balance, others use the material balance for this company and branch.
            ordemProducaoPendente.EstoqueAtualMaterial = controlaLote
                ? new MaterialRepositorio(_repositorioBase).BuscarQuantidadeDisponivelLote(_codigoEmpresa, _codigoFilial, codigoMaterial, codigoLote)
                : new MaterialRepositorio(_repositorioBase).BuscarQuantidadeDisponivel(codigoMaterial, _codigoEmpresa, _codigoFilial);

            // The pending-orders branch is only entered when the pending sum is positive. A zero
            // or negative sum falls through to the direct check below.
            if (ordemProducaoPendente.EstoqueOrdemProducaoPendente > 0)
            {
                //Se existir ordem de produção pendente para esse item, vamos retirar o estoque
                var materialConsumoOrdemProducao = _buscaOrdemProducaoServico.BuscarMaterialConsumoOrdemProducao(codigoOrdemProducao,
                    codigoMaterial, codigoItem);

                if (materialConsumoOrdemProducao != null)
                {
                    // The quantity this same order and item already recorded is taken out of the
                    // pending sum, so the line being edited is not counted twice against the
                    // stock.
                    ordemProducaoPendente.EstoqueOrdemProducaoPendente -= materialConsumoOrdemProducao.NumeroQuantidadeApontada;
                }

                //Depois vamos validar a quantidade disponível atual, para permitir ou não bloquear
                if (ordemProducaoPendente.EstoqueAtualMaterial >=
                    (ordemProducaoPendente.EstoqueOrdemProducaoPendente + quantidadeConsumoAtual))
                {
                    ordemProducaoPendente.EstoquePermitido = true;
                }

                return ordemProducaoPendente;
            }

            //Se não existir ordem de produção pendente, valida o estoque direto, mais por segurança, mantendo como permitido apenas a quantidade daquele item
            //por conta que o java controla, somando a quantidade que esta na tela de consumo, caso contrario multiplicaria pelas linhas do grid.
            if (ordemProducaoPendente.EstoqueAtualMaterial >= quantidadeConsumoAtual)
            {
                ordemProducaoPendente.EstoquePermitido = true;
            }

            return ordemProducaoPendente;
        }

        public void RatearCustoAgregadoOrdemProducao(int codigoOrdemProducao, decimal valorRatear, int codigoCustoAgregado)
        {
            //Mediado pelo TotalCustoConsumo dos itens (TotalCustoConsumo do item / Somatorio da ordem * valor agregado)
            var produtosPermutados = this.BuscarMaterialProduzido(codigoOrdemProducao);
            var ordemProducao = BuscarOrdemDeProducao(codigoOrdemProducao);
            var totalCustoConsumoOrdem = produtosPermutados.Sum(m => m.TotalCustoConsumo);

            foreach (var produto in produtosPermutados)
            {
                // Each product's share is proportional to its own consumption cost. For example,
                // with a value of 100 spread over two items costing 300 and 100, the shares are
                // 100 * 300 / 400 = 75 and 100 * 100 / 400 = 25, so the shares add up to the full
                // value before rounding. When every item costs zero, the value is split equally.
                var custoAgregado = totalCustoConsumoOrdem == 0
                    ? valorRatear / produtosPermutados.Count
                    : valorRatear * produto.TotalCustoConsumo / totalCustoConsumoOrdem;
                // The share is added to the in-memory item after the ratio is taken, so later
                // items in the loop still divide by the total calculated before the loop.
                produto.TotalCustoConsumo += custoAgregado;

                var produtoCustoAgregado = new ProdutoProduzidoCustoAgregado()
                {
                    CodigoCustoAgregado = codigoCustoAgregado,
                    CodigoOrdemProducao = codigoOrdemProducao,
                    CodigoProdutoProduzido = produto.CodigoMaterial,
                    ValorCusto = custoAgregado,
                    PercentualCusto = produto.TotalCustoConsumo == 0 ? 0 : (custoAgregado / produto.TotalCustoConsumo) * 100,
                };

                // The record of the share is inserted before the product is updated, and both
                // happen before the stock procedure runs, so the procedure sees the new cost.
                _contexto.Inserir(produtoCustoAgregado);
                _contexto.Atualizar(produto);

                //Atualizar novamente o estoque, já que afeta diretamente o valor da entrada do estoque
                _contexto.ExecuteProcedure("PROCEDURE_CALCULA_ESTOQUE", new[] {
                    new LinqToDB.Data.DataParameter("@CD_EMPRESA", ordemProducao.CodigoEmpresa),
                    new LinqToDB.Data.DataParameter("@CD_ORIGEM", (int)Entities.Estoque.RecalculoEstoque.Enumeradores.OrigemRecalculo.OrdemProducaoEntrada),
                    new LinqToDB.Data.DataParameter("@CD_LANCAMENTO", codigoOrdemProducao),
                    new LinqToDB.Data.DataParameter("@CD_ID", produto.Codigo),
                    new LinqToDB.Data.DataParameter("@DT_KARDEX", _buscaOrdemProducaoServico.BuscarConfiguracaoOrdemProducao(_codigoEmpresa, _codigoFilial).CalculaEstoqueDataFinalizacao ? ordemProducao.DataFinalizacao : ordemProducao.DataEntrada),
                    new LinqToDB.Data.DataParameter("@CD_FILIAL", ordemProducao.CodigoFilial),
                    new LinqToDB.Data.DataParameter("@CD_MATERIAL", produto.CodigoMaterial) });
            }
        }

        /// <summary>
        /// Método responsável por inserir o lançamento contabil, esse lançamento sera diferente, pois, precisa das variáveis conta a
        /// débito e conta a crédito, para isso vai enviar o através do custo agregado para saber para qual conta enviar.
        /// </summary>
        public void ContabilizarCustoAgregadoOrdemProducao(int codigoOrdemProducao, decimal valorRatear, int codigoCustoAgregado, int codigoHistorico)
        {
            // This posts only the accounting entry. It does not spread the cost or recalculate
            // stock; RatearCustoAgregadoOrdemProducao does that separately.
            var ordemProducao = BuscarOrdemDeProducao(codigoOrdemProducao);

            var custoAgregadoCompleto = BuscarCustoAgregadoCompleto(codigoCustoAgregado);

            var lancamento = new LancamentoContabil(){
                CodigoContaCredito = int.TryParse(custoAgregadoCompleto.cdContaContabilCredito, out var contaCredito) ? contaCredito : 0,
                CodigoContaDebito = int.TryParse(custoAgregadoCompleto.cdContaContabilDebito, out var contaDebit) ? contaDebit : 0,
                CodigoEmpresa = ordemProducao.CodigoEmpresa.GetValueOrDefault(),
                CodigoEntidade = ordemProducao.CodigoEmpresa.GetValueOrDefault(),
                CodigoFilial = ordemProducao.CodigoFilial,
                CodigoLancamento = codigoOrdemProducao,
                CodigoOrigem = (int)Entities.Financeiro.Enumeradores.OrigemContabilizacao.OrdemProducao,
                CodigoItemParcela = ordemProducao.CodigoPedido,
                CodigoUsuario = ordemProducao.CodigoUsuario,
                CodigoUsuarioAtualizou = ordemProducao.CodigoUsuarioAtualizou,
                DataLancamento = ordemProducao.DataEntrada,
                CodigoHistorico = codigoHistorico,
                NumeroDocumento = codigoOrdemProducao.ToString(),
                NumeroParcela = 1,
                ValorLancamento = Math.Round(valorRatear, 2),
                xContabilizacaoManual = false,
            };

            _contexto.Inserir(lancamento);
        }
    }
}
