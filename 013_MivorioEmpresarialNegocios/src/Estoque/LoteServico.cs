/*
 * Chooses, checks and distributes stock lots for one company, branch and launch origin fixed at
 * construction. A lot's balance is the sum of its kardex entries minus its exits, and lots are
 * ordered by the billing setting for automatic lot search: lot code, entry date or due date.
 * Open-sale quantities can be taken off those balances. Lot control applies when either the
 * company flag or the material flag is on. The line's nature and the configuration table matching
 * the origin decide whether a line is checked. Some methods show MessageBox dialogs or toggle
 * WinForms controls, so an empty result can mean the user answered No.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Entrada;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Configuracoes;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Logistica;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Negocios.Comercial;
using Mivorio.Empresarial.Negocios.Estoque;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa;
using Mivorio.Empresarial.Repositorio.Entradas;
using Mivorio.Empresarial.Repositorio.Estoque;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace Mivorio.Empresarial.Negocios.Estoque
{
    /// <summary>
    /// One instance serves a single company, branch and origin, held in readonly fields, so a
    /// change of any of these needs a new instance.
    /// </summary>
    public class LoteServico
    {

        private readonly EmpresaRepositorio _empresaRepositorio;
        private readonly BuscaMaterialServico _buscaMaterialServico;
        private readonly BuscaEstoqueServico _estoqueRepositorio;
        private readonly BuscaFaturamentoServico _faturamentoRepositorio;
        private readonly BuscaLoteServico _loteRepositorio;
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Company record read once at construction; it is null when no row matches, and
        /// VerificarLote reads it only for the odontological due-date rule.
        /// </summary>
        private readonly Mivorio.Empresarial.BD.Tabelas.Empresa _empresa;
        /// <summary>
        /// The origin picks the configuration table that decides stock validation and maps to the
        /// payment origin used to load the launch. UsaGerenciamentoLote also only passes for the
        /// unknown or order origins.
        /// </summary>
        private readonly Negocios.Fcp.Enum.OrigemLancamento _origemLancamento;
        /// <summary>
        /// Company and branch codes filter every configuration, kardex, balance and open-sale
        /// lookup this instance makes.
        /// </summary>
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        /// <summary>
        /// Starts as the company lot flag. ValidarHabilitacaoLoteMaterial writes it only while it
        /// is false, so once it becomes true it stays true for the rest of the instance's life and
        /// later materials keep the lot controls on.
        /// </summary>
        private bool _empresaUsaControleLote;

        private readonly Mivorio.Empresarial.DBO.IRepositorioBase _repositorio;
        /// <summary>
        /// Used only to load the launch record when a nature has to be derived from the material.
        /// </summary>
        private readonly FaturamentoRepositorio _repositorioFaturamento;

        public LoteServico(BancoContextoBase contexto, Mivorio.Empresarial.DBO.IRepositorioBase repositorio, int codigoEmpresa, int codigoFilial, Negocios.Fcp.Enum.OrigemLancamento origemLancamento)
        {
            _contexto = contexto;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _empresaRepositorio = new EmpresaRepositorio(contexto);
            _buscaMaterialServico = new BuscaMaterialServico(contexto);
            _estoqueRepositorio = new BuscaEstoqueServico(contexto);
            _loteRepositorio = new BuscaLoteServico(contexto);
            _faturamentoRepositorio = new BuscaFaturamentoServico(contexto);
            // Must come after _empresaRepositorio and _codigoEmpresa are assigned, since
            // UsaControleLoteEmpresa reads both; the company is queried here once to seed the
            // flag.
            _empresaUsaControleLote = UsaControleLoteEmpresa();
            _buscaMaterialServico = new BuscaMaterialServico(contexto);
            _origemLancamento = origemLancamento;
            // FirstOrDefault leaves _empresa null when the company code has no row, which the
            // odontological check tolerates.
            _empresa = _contexto.BuscarTodosRegistros<BD.Tabelas.Empresa>(x => x.Codigo == _codigoEmpresa).FirstOrDefault();
            _repositorio = repositorio;
            // Depends on _repositorio being assigned on the line above.
            _repositorioFaturamento = new FaturamentoRepositorio(_repositorio);
        }

        #region Métodos Privados

        /// <summary>
        /// All four lot controls follow the same flag, so a lot entry field is never enabled while
        /// its search button stays disabled.
        /// </summary>
        private void HabilitarDesabilitarLote(Label lblTituloLote, TextBox txtLote, Label lblLote, Button btnLote)
        {
            lblTituloLote.Enabled = _empresaUsaControleLote;
            txtLote.Enabled = _empresaUsaControleLote;
            lblLote.Enabled = _empresaUsaControleLote;
            btnLote.Enabled = _empresaUsaControleLote;
        }

        /// <summary>
        /// Only called when the caller says the lot field is shown; otherwise visibility is left to
        /// the form.
        /// </summary>
        private void MostrarEsconderLote(Label lblTituloLote, TextBox txtLote, Label lblLote, Button btnLote)
        {
            lblTituloLote.Visible = _empresaUsaControleLote;
            txtLote.Visible = _empresaUsaControleLote;
            lblLote.Visible = _empresaUsaControleLote;
            btnLote.Visible = _empresaUsaControleLote;
        }

        /// <summary>
        /// Greedy fill in list order: each lot gives as much as the remaining request allows, and
        /// the lots reached are returned. The lot objects are changed in place, so the caller's
        /// list sees the reduced amounts. Example without open sales: lots of 4, 6 and 5 with a
        /// request of 7 take the first whole (3 left), cut the second to 3 (0 left), and stop
        /// before the third, giving [4, 3].
        /// </summary>
        private List<MaterialEstoqueLote> ObterMaterialEstoqueLotesDistribuidos(List<MaterialEstoqueLote> lotesValidos, decimal quantidadeInformada, bool validaVendasAbertas = false)
        {
            var materialEstoqueLotesDistribuidos = new List<MaterialEstoqueLote>();
            var quantidadeVenda = default(decimal);


            // Analisa todos estoque lote até que a quantidade informada acabe.
            foreach (var item in lotesValidos)
            {
                quantidadeVenda = default(decimal);

                // Checked at the top of each pass, so a zero or negative request returns an empty
                // list and lots after the request runs out are never added.
                if (quantidadeInformada <= 0) return materialEstoqueLotesDistribuidos;

                //Se não deve validar a quantidade já cadastrada em venda, apenas verifica se quantidade informada é superior ao estoque lote do item.
                if (!validaVendasAbertas)
                {
                    // The comparison is >=, so an exact match takes the whole lot and leaves 0,
                    // and the next pass returns.
                    if (quantidadeInformada >= item.NumeroEstoque)
                    {
                        materialEstoqueLotesDistribuidos.Add(item);
                        quantidadeInformada -= item.NumeroEstoque;
                    }
                    else
                    {
                        // Overwrites the caller's object with the partial amount; the sum of the
                        // result then equals the original request.
                        item.NumeroEstoque = quantidadeInformada;
                        materialEstoqueLotesDistribuidos.Add(item);
                        quantidadeInformada = default;
                    }

                    // Skips the open-sales path, which would otherwise query sales for every lot.
                    continue;
                }

                // One database query per lot, with no almoxarifado, so the default code 0 is
                // passed on.
                quantidadeVenda = ObterEstoqueUtilizadoEmVendas(item.CodigoMaterial, item.CodigoLote);

                // A lot is taken in full only when the request covers its whole free balance.
                // Example: stock 10, open sales 2 and request 5 gives 5 < 8, so 5 units are taken
                // and the request is used up.
                if (quantidadeInformada >= (item.NumeroEstoque - quantidadeVenda))
                {
                    // The free balance replaces the stock before it is subtracted. When open sales
                    // reach or exceed the stock, the lot is still added with a zero or negative
                    // amount, and subtracting that leaves the request the same or larger.
                    item.NumeroEstoque = item.NumeroEstoque - quantidadeVenda;
                    materialEstoqueLotesDistribuidos.Add(item);
                    quantidadeInformada -= item.NumeroEstoque;
                }
                else
                {
                    item.NumeroEstoque = quantidadeInformada;
                    materialEstoqueLotesDistribuidos.Add(item);
                    quantidadeInformada = default;
                }
            }

            return materialEstoqueLotesDistribuidos;
        }

        /// <summary>
        /// Both amounts appear in a Yes/No warning; callers treat any answer other than Yes as
        /// refusing the smaller total.
        /// </summary>
        private DialogResult MensagemSomaQuantidadeLotesInferiorAoInformado(decimal somaQuantidadeLotes, decimal quantidadeInformada)
        {
            StringBuilder mensagem = new StringBuilder();

            mensagem.AppendLine($"Quantidade informada {quantidadeInformada} é superior a soma dos lotes: {somaQuantidadeLotes}");
            mensagem.AppendLine($"Deseja finalizar com {somaQuantidadeLotes}?");

            return MessageBox.Show(mensagem.ToString(), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Reads the stock-validation flag from the configuration table that belongs to the origin,
        /// always for this company and branch. Transfers between branches use the purchase
        /// configuration's request flag, and pre-sales use the PDV pre-sale flag. A missing
        /// configuration row gives false.
        /// </summary>
        private bool UsaControleEstoqueConfiguracaoTelaOrigem()
        {

            switch (_origemLancamento)
            {
                case Negocios.Fcp.Enum.OrigemLancamento.NotaVenda:
                case Negocios.Fcp.Enum.OrigemLancamento.OutrasNotas:
                    {
                        var configFat = _contexto.BuscarTodosRegistros<ConfiguracaoFaturamento>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();
                        if (!(configFat is null))
                            return configFat.ValidaEstoque;
                        // A null row breaks out of the switch to the final false, meaning stock is
                        // not validated.
                        break;
                    }
                case Negocios.Fcp.Enum.OrigemLancamento.Orcamento:
                    {
                        var configOrc = _contexto.BuscarTodosRegistros<BD.Tabelas.Faturamento.Orcamento.ConfiguracaoOrcamento>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();
                        if (!(configOrc is null))
                            return configOrc.ValidaEstoque;
                        break;
                    }
                case Negocios.Fcp.Enum.OrigemLancamento.Pedido:
                    {
                        var configPed = _contexto.BuscarTodosRegistros<BD.Tabelas.Faturamento.Pedidos.ConfiguracaoPedido>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();
                        if (!(configPed is null))
                            return configPed.ValidaEstoque;
                        break;
                    }
                case Negocios.Fcp.Enum.OrigemLancamento.TransferenciaFilial:
                    {
                        var configTransfFilial = _contexto.BuscarTodosRegistros<ConfiguracaoCompra>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();
                        if (!(configTransfFilial is null))
                            return configTransfFilial.ValidaEstoqueSolicitacao;
                        break;
                    }
                case Negocios.Fcp.Enum.OrigemLancamento.PreVenda:
                    {
                        var configPreVenda = _contexto.BuscarTodosRegistros<BD.Tabelas.Faturamento.PreVenda.ConfiguracoPdvPreVenda>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();
                        if(!(configPreVenda is null))
                            return configPreVenda.BoolValidaEstoqueOutrasPrevenda;
                        break;
                    }
                default:
                    {
                        // Every origin not listed above throws, so MensagemInclusaoSemEstoque,
                        // MensagemInclusaoSemEstoquePedidos and VerificarLote fail for those
                        // origins once they reach this call.
                        throw new NotImplementedException("Origem de lançamento não mapeada para busca das configruações");
                    }
            }

            return false;
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Net lot balance for this company and branch: the sum of entries minus the sum of exits.
        /// Example: entries 10 and 5 with an exit of 3 give 12. No rows give 0.
        /// </summary>
        public decimal ObterEstoqueDisponivel(int codigoProduto, int codigoLote)
        {
            // The company and branch filter is applied to what the lot search returns, because the
            // repository call takes only product and lot.
            var materialKardexEstoqueLotes = _loteRepositorio.ObterEstoqueDisponivelKardex(codigoProduto, codigoLote).Where(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial);

            return materialKardexEstoqueLotes.Sum(x => x.NumeroEntrada) - materialKardexEstoqueLotes.Sum(x => x.NumeroSaida);
        }

        /// <summary>
        /// Adds up the Quantidade of every open-sale row for the product and lot in this company
        /// and branch. Callers that pass no almoxarifado send 0; no rows give 0.
        /// </summary>
        public decimal ObterEstoqueUtilizadoEmVendas(int codigoProduto, int codigoLote, int codigoAlmoxarifado = 0)
        {
            return _loteRepositorio.ObterEstoqueEmVendasAbertas(codigoProduto, codigoLote, _codigoEmpresa, _codigoFilial, codigoAlmoxarifado).Sum(x => x.Quantidade);
        }

        /// <summary>
        /// Returns the almoxarifado and lot balance with anything not positive reported as 0.
        /// Example: a balance of -3 returns 0 and a balance of 8 returns 8.
        /// </summary>
        public decimal BuscarEstoqueAlmoxarifadoLote(int codigoMaterial, int? codigoAlmoxarifado, int? codigoLote)
        {
            var numeroEntradaSaida = _estoqueRepositorio.BuscarSaldoAlmoxarifadoLote(codigoMaterial, codigoAlmoxarifado, codigoLote, _codigoEmpresa, _codigoFilial);

            if (numeroEntradaSaida > 0)
                return numeroEntradaSaida;

            return 0;
        }

        /// <summary>
        /// Queries the company record on every call, so it reflects the current value rather than
        /// the flag cached at construction.
        /// </summary>
        public bool UsaControleLoteEmpresa()
        {
            var empresa = _empresaRepositorio.BuscarEmpresa(_codigoEmpresa);

            return empresa.UsaControleLotes;
        }

        /// <summary>
        /// Re-evaluates the lot flag for a typed material code when the company does not use lots,
        /// then applies it to the four lot controls. Visibility changes only when campoLoteExibido
        /// is true, while the enabled state is always set.
        /// </summary>
        public void ValidarHabilitacaoLoteMaterial(string codigoMaterial, Label lblTituloLote, TextBox txtLote, Label lblLote, Button btnLote, bool campoLoteExibido = false)
        {
            // Convert.ToInt64 throws FormatException for a non-numeric code, and a material that
            // is not found leaves the flag false.
            if (!_empresaUsaControleLote && !string.IsNullOrEmpty(codigoMaterial))
                _empresaUsaControleLote = _buscaMaterialServico.BuscarMaterial(Convert.ToInt64(codigoMaterial))?.ControleEstoqueLote ?? false;

            if (campoLoteExibido)
                MostrarEsconderLote(lblTituloLote, txtLote, lblLote, btnLote);

            HabilitarDesabilitarLote(lblTituloLote, txtLote, lblLote, btnLote);
        }

        /// <summary>
        /// Throws EstoqueExcessao when the requested quantity does not fit the almoxarifado and lot
        /// balance, and returns silently when it fits or when the check does not apply. Example
        /// with open sales: balance 10, open sales 4 and request 7 give 6 &lt; 7, so it throws with
        /// a message showing 10 and 4.
        /// </summary>
        public void ValidarEstoqueAlmoxarifadoLote(int codigoMaterial, int? codigoAlmoxarifado, int? codigoLote, decimal quantidadeSolicitada, bool validaQuantidadeVendasAbertas = false)
        {
            // A zero or missing almoxarifado or lot skips validation entirely, before any
            // configuration is read.
            if (codigoAlmoxarifado == 0 || codigoLote == 0)
                return;

            if (!codigoAlmoxarifado.HasValue || !codigoLote.HasValue)
                return;

            var estoqueDisponivel = default(decimal);
            var quantidadeVenda = default(decimal);

            var configFatur = _faturamentoRepositorio.ObterConfiguracoes(_codigoEmpresa, _codigoFilial);

            // The billing configuration can switch this whole check off for the company and
            // branch.
            if (!configFatur.ValidarEstoqueAlmoxarifadoLotes)
                return;

            // Balance for this exact almoxarifado and lot; unlike BuscarEstoqueAlmoxarifadoLote it
            // is not clamped, so a negative balance fails any positive request.
            estoqueDisponivel = _estoqueRepositorio.BuscarSaldoAlmoxarifadoLote(codigoMaterial, codigoAlmoxarifado, codigoLote, _codigoEmpresa, _codigoFilial);

            //Verifica se disponibilidade já em vendas
            if (validaQuantidadeVendasAbertas)
            {
                // Open sales are counted for the same almoxarifado as the balance, so both figures
                // cover the same stock.
                quantidadeVenda = ObterEstoqueUtilizadoEmVendas(codigoMaterial, Convert.ToInt32(codigoLote), Convert.ToInt32(codigoAlmoxarifado));

                // Passing with open sales taken off counts as enough stock. If that fails, the
                // gross balance below is not checked, so the request fails.
                if (estoqueDisponivel - quantidadeVenda >= quantidadeSolicitada)
                    return;
            }

            // Plain path: the gross balance alone must cover the request. Example: balance 5 and
            // request 5 pass.
            if (!validaQuantidadeVendasAbertas && estoqueDisponivel >= quantidadeSolicitada)
                return;

            var msg = new StringBuilder();
            msg.AppendLine("Quantidade Solicitada Indisponível no Lote e Almoxarifado.");

            msg.AppendLine($"Código Material: {codigoMaterial}");

            // The figure shown is the gross balance, not the balance net of open sales, which
            // appears on its own line below.
            msg.AppendLine($"Estoque Disponível: {estoqueDisponivel}");

            msg.AppendLine($"Quantidade Solicitada: {quantidadeSolicitada}");

            if (validaQuantidadeVendasAbertas)
                msg.AppendLine($"Quantidade em Vendas Abertas: {quantidadeVenda}");

            throw new EstoqueExcessao(msg.ToString());
        }

        /// <summary>
        /// Returns the lots that will supply the quantity, in the configured search order, with
        /// amounts already cut to the request. It gives an empty list when neither the company nor
        /// the material uses lot control, when no lots exist, or when the lots fall short and the
        /// user declines. Example: a request of 10 over lots of 3 and 4 sums to 7, so the user is
        /// asked whether to finish with 7.
        /// </summary>
        public List<MaterialEstoqueLote> ObterLotesValidosConsumoDistribuidos(int codigoLote, int codigoProduto, decimal quantidadeInformada, bool validarQuantidadesVendasAbertas = false)
        {
            var materialEstoqueLotes = new List<MaterialEstoqueLote>();

            //Caso empresa não usa controle de lote, não precisa validar
            if (!UsaControleLoteEmpresa() && !UsarControleLoteMaterial(codigoProduto))
                return materialEstoqueLotes.ToList();

            // codigoLote is an int here and so never null. In lot-code mode the list narrows to
            // that lot, while the date modes return every lot of the product.
            materialEstoqueLotes = ObterLotesConformeTipoBuscaAutomatica(codigoProduto, codigoLote);

            // The lots fetched above are changed in place by the distribution.
            var lotesValidos = ObterMaterialEstoqueLotesDistribuidos(materialEstoqueLotes, quantidadeInformada, validarQuantidadesVendasAbertas);

            if (!validarQuantidadesVendasAbertas)
            {
                // The Count check means an empty list is returned without a prompt, and a full
                // distribution skips the prompt because the sum equals the request.
                if (lotesValidos.Sum(x => x.NumeroEstoque) < quantidadeInformada && lotesValidos.Count > 0)
                {
                    var opcao = MensagemSomaQuantidadeLotesInferiorAoInformado(lotesValidos.Sum(x => x.NumeroEstoque), quantidadeInformada);

                    // Declining the prompt returns a fresh empty list, which callers cannot tell
                    // apart from having no lots.
                    if (opcao != DialogResult.Yes)
                        return new List<MaterialEstoqueLote>();

                    return lotesValidos;
                };
            }
            else
            {
                if (lotesValidos.Sum(x => x.NumeroEstoque) < quantidadeInformada && lotesValidos.Count > 0)
                {
                    var opcao = MensagemSomaQuantidadeLotesInferiorAoInformado(lotesValidos.Sum(x => x.NumeroEstoque), quantidadeInformada);

                    if (opcao != DialogResult.Yes)
                        return new List<MaterialEstoqueLote>();

                    return lotesValidos;
                }
            }

            return lotesValidos;
        }

        /// <summary>
        /// Reads the billing configuration on every call; the value selects both the kardex query
        /// and the sort order in MontarMaterialEstoqueLote.
        /// </summary>
        public BD.Enumeradores.TipoBuscaAutomaticaLote ObterTipoBuscaLoteAutomatica()
        {
            var configuracaoFat = _faturamentoRepositorio.ObterConfiguracoes(_codigoEmpresa, _codigoFilial);

            return configuracaoFat.NumeroBuscarLoteAutomaticamente;
        }

        /// <summary>
        /// Builds the product's lot list for the configured search type. Only lot-code mode filters
        /// by codigoLote, so in the date modes a caller taking the first item gets the earliest lot
        /// in that order, which may not be the requested one. A type outside the three modes throws
        /// NotImplementedException.
        /// </summary>
        public List<MaterialEstoqueLote> ObterLotesConformeTipoBuscaAutomatica(int codigoProduto, int? codigoLote, bool validarQuantidadesVendasAbertas = false)
        {
            var tipoBuscaAutomatica = ObterTipoBuscaLoteAutomatica();

            switch (tipoBuscaAutomatica)
            {
                case BD.Enumeradores.TipoBuscaAutomaticaLote.NumeroLote:
                    {
                        var kardexEstoqueAgrupadoLote = _estoqueRepositorio.ObterEstoqueLotesKardex(codigoProduto, _codigoEmpresa, _codigoFilial);

                        // A null lot returns every lot. Otherwise the full list is built and then
                        // narrowed, which yields an empty list when that lot has no kardex rows.
                        return codigoLote is null
                               ? MontarMaterialEstoqueLote(kardexEstoqueAgrupadoLote, tipoBuscaAutomatica)
                               : MontarMaterialEstoqueLote(kardexEstoqueAgrupadoLote, tipoBuscaAutomatica)
                                                            .Where(x => x.CodigoLote == codigoLote).ToList();
                    }
                case BD.Enumeradores.TipoBuscaAutomaticaLote.DataEntrada:
                    {
                        var kardexEstoqueAgrupadoLote = _estoqueRepositorio.ObterEstoqueLotesKardexDataEntrada(codigoProduto, _codigoEmpresa, _codigoFilial);

                        return MontarMaterialEstoqueLote(kardexEstoqueAgrupadoLote, tipoBuscaAutomatica);
                    }
                case BD.Enumeradores.TipoBuscaAutomaticaLote.DataVencimento:
                    {
                        var kardexEstoqueAgrupadoLote = _estoqueRepositorio.ObterEstoqueLotesKardexDataVencimento(codigoProduto, _codigoEmpresa, _codigoFilial);

                        return MontarMaterialEstoqueLote(kardexEstoqueAgrupadoLote, tipoBuscaAutomatica);
                    }
                default:
                    throw new NotImplementedException("Configuração do faturamento: [Busca Lote Automaticamente] é inválida");
            }
        }

        /// <summary>
        /// Turns kardex groups into one entry per group. Each entry takes lot, material and
        /// purchase data from the group's first row, and its stock is entries minus exits. The
        /// entries are then reordered by the lot records' lot code, entry date or due date. Lots
        /// with zero or negative balance are kept.
        /// </summary>
        private List<MaterialEstoqueLote> MontarMaterialEstoqueLote(IQueryable<IGrouping<int, MaterialKardexEstoqueLote>> kardexEstoqueAgrupadoLote, BD.Enumeradores.TipoBuscaAutomaticaLote tipoBuscaAutomatica)
        {
            List<MaterialEstoqueLote> materiaisEstoqueLotes = new();
            foreach (var item in kardexEstoqueAgrupadoLote)
            {
                // FirstOrDefault guards an empty group, which adds nothing.
                MaterialKardexEstoqueLote first = item.FirstOrDefault();
                if (first != null)
                {
                    // Example: a group with entries 10 and 5 and an exit of 8 yields NumeroEstoque
                    // 7.
                    materiaisEstoqueLotes.Add(new()
                    {
                        CodigoLote = first.CodigoLote,
                        CodigoMaterial = first.CodigoMaterial,
                        NumeroEstoque = item.Sum(x => x.NumeroEntrada) - item.Sum(x => x.NumeroSaida),
                        DataUltimaCompra = first.DataUltimaCompra,
                        ValorUltimaCompra = first.ValorUltimaCompra,
                        ValorCustoMedio = first.ValorCustoMedio
                    });
                }
            }

            // Loads only the lot records whose codes were found in the kardex; this is what
            // carries the dates used for sorting.
            var lotes = _contexto.BuscarTodosRegistros<Lote> (x => materiaisEstoqueLotes.Select(y => y.CodigoLote).Contains(x.CodigoLote)).ToList();

            // Sorting is done on the lot records, not on the kardex entries, because the dates
            // live on the lot.
            switch (tipoBuscaAutomatica)
            {
                case BD.Enumeradores.TipoBuscaAutomaticaLote.NumeroLote:
                    lotes = lotes.OrderBy(x => x.CodigoLote).ToList();
                    break;

                case BD.Enumeradores.TipoBuscaAutomaticaLote.DataEntrada:
                    lotes = lotes.OrderBy(x => x.DataEntrada).ToList();
                    break;

                case BD.Enumeradores.TipoBuscaAutomaticaLote.DataVencimento:
                    lotes = lotes.OrderBy(x => x.DataVencimento).ToList();
                    break;
            }

            var listaEstoqueLoteOrdenanda = new List<MaterialEstoqueLote>();

            // Rebuilding from the sorted lot records drops any kardex entry whose lot has no lot
            // record. A lot code appearing twice among the records would add its entry twice.
            lotes.ForEach(x => listaEstoqueLoteOrdenanda.Add(materiaisEstoqueLotes.FirstOrDefault(y => y.CodigoLote == x.CodigoLote)));

            // Removes the nulls that FirstOrDefault adds when a lot record has no matching entry.
            listaEstoqueLoteOrdenanda.RemoveAll(x => x == null);

            return listaEstoqueLoteOrdenanda;
        }

        //Retorna o Codigo Lote indicado para um produto
        public int ObterIndicacaoCodigoLote(int codigoProduto, int codigoLancamento, int? codigoNatureza, bool validarQuantidadesVendasAbertas = false)
        {
            //Se a natureza não movimenta estoque, não indica lote
            if (!NaturezaMovimentaEstoque(codigoNatureza.GetValueOrDefault(), codigoProduto, codigoLancamento))
                return 0;

            // Codigo Lote Padrão do Material
            var codigoLotePadraoProduto = _buscaMaterialServico.OterCodigoLotePadrao(codigoProduto, _codigoEmpresa, _codigoFilial);

            //Se o material possui codigo lote padrão, retorna ele
            if (codigoLotePadraoProduto > 0)
                return codigoLotePadraoProduto;

            //Passo 1 - Traz o codigo do lote que será utilizado
            //Se não existe lote para o produto, irá retornar 0
            List<MaterialEstoqueLote> materialEstoqueLotes;

            // Without open sales the first lot in search order is returned even when its balance
            // is zero or negative, since the list is not filtered by balance.
            if (!validarQuantidadesVendasAbertas)
            {
                materialEstoqueLotes = ObterLotesConformeTipoBuscaAutomatica(codigoProduto, null);

                return materialEstoqueLotes.Count <= 0 ? 0 : materialEstoqueLotes.First().CodigoLote;
            }

            // Same list as above; the open-sales path then skips lots whose whole balance is
            // already committed.
            materialEstoqueLotes = ObterLotesConformeTipoBuscaAutomatica(codigoProduto, null);

            if (materialEstoqueLotes.Count <= 0)
                return 0;

            var quantidadeVenda = default(decimal);

            var lotes = new List<MaterialEstoqueLote>();
            // One open-sales query per lot, across every almoxarifado. Example: lot A with 5 in
            // stock and 5 in sales has a free balance of 0 and is skipped, while lot B with 3 in
            // stock and 1 in sales has 2 free and is returned.
            foreach (var materialEstoqueLote in materialEstoqueLotes)
            {
                quantidadeVenda = ObterEstoqueUtilizadoEmVendas(materialEstoqueLote.CodigoMaterial, Convert.ToInt32(materialEstoqueLote.CodigoLote));

                if (materialEstoqueLote.NumeroEstoque - quantidadeVenda > 0)
                    lotes.Add(materialEstoqueLote);
            }

            //Se não enconta nenhum lote disponível para venda, retorna um código 0
            if (lotes.Count <= 0)
                return 0;

            // The first lot with free balance in the configured order.
            return lotes.First().CodigoLote;
        }

        /// <summary>
        /// A material that is not found counts as not controlling lots.
        /// </summary>
        public bool UsarControleLoteMaterial(int codigoMaterial)
        {
            var material = _buscaMaterialServico.BuscarMaterial(codigoMaterial);

            return material is null ? false : material.ControleEstoqueLote;
        }

        /// <summary>
        /// True when the lot lookup returns at least one record.
        /// </summary>
        public bool VerificarExistenciaLote(int codigoLote)
        {
            var primeiroOuPadrao = _estoqueRepositorio.BuscarLote(codigoLote).Any();

            return primeiroOuPadrao;
        }

        /// <summary>
        /// Company or material flag, both queried fresh; the company flag short-circuits the
        /// material lookup.
        /// </summary>
        public bool UsaControleLote(int codigoProduto)
        {
            return UsaControleLoteEmpresa() || UsarControleLoteMaterial(codigoProduto);
        }

        /// <summary>
        /// True only for the unknown or order origins, when lot control applies to the product and
        /// the billing configuration turns lot management on; checked in that order, so the
        /// cheapest test runs first.
        /// </summary>
        public bool UsaGerenciamentoLote(int codigoProduto)
        {
            if (_origemLancamento != Fcp.Enum.OrigemLancamento.Desconhecido && _origemLancamento != Fcp.Enum.OrigemLancamento.Pedido)
                return false;

            if (!UsaControleLote(codigoProduto))
                return false;

            var configFat = _faturamentoRepositorio.ObterConfiguracoes(_codigoEmpresa, _codigoFilial);
            var UtilizaGerenciamentoLotes = configFat.UtilizaGerenciamentoLotes;

            return UtilizaGerenciamentoLotes;
        }

        /// <summary>
        /// Returns true to let the item in. It does so without any dialog when the nature is found
        /// and either does not move stock or the origin's configuration does not validate stock.
        /// Otherwise the user sees the shortage: with alertarEstoque the answer to a Yes/No
        /// question decides, and without it an OK warning is shown and false returned. A nature
        /// that is not found always leads to the dialog.
        /// </summary>
        public bool MensagemInclusaoSemEstoque(bool alertarEstoque, int codigoProduto, decimal estoqueDisponivel, decimal quantidadeSolicitada, int codigoNatureza)
        {
            var material = _buscaMaterialServico.BuscarMaterial(codigoProduto);

            var nautureza = _buscaMaterialServico.ObterNatureza(codigoNatureza);

            if (nautureza is not null)
            {
                // UsaControleEstoqueConfiguracaoTelaOrigem is only reached for a nature that moves
                // stock, and it throws for origins it does not map.
                if (!nautureza.BoolEstoque || !UsaControleEstoqueConfiguracaoTelaOrigem())
                    return true;
            }

            var msg = new StringBuilder();
            msg.AppendLine("Quantidade solicitada indisponível em estoque." + Environment.NewLine);
            msg.AppendLine($"Estoque disponível: {estoqueDisponivel}");
            msg.AppendLine($"Quantidade solicitada: {quantidadeSolicitada}");
            // The material is looked up before the nature check, but it is only read here, to name
            // the product.
            msg.AppendLine($"Produto: {material.Codigo} - {material.Descricao}");

            if (alertarEstoque)
            {
                msg.AppendLine(Environment.NewLine + "Deseja inserir esse item sem estoque?");
                return MessageBox.Show(msg.ToString(),
                    Application.ProductName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes;
            }

            // Without the alert option the shortage is a hard stop: the user can only acknowledge
            // it.
            MessageBox.Show(msg.ToString(),
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);

            return false;
        }

        /// <summary>
        /// Same decision as MensagemInclusaoSemEstoque, with the quantity held by other pending
        /// orders added to the message so the user sees why the stock is short.
        /// </summary>
        public bool MensagemInclusaoSemEstoquePedidos(bool alertarEstoque,
                                                      int codigoProduto,
                                                      decimal estoqueDisponivel,
                                                      decimal quantidadeSolicitada,
                                                      decimal quantidadeSolicitaOutrosPedidosPendentes,
                                                      int codigoNatureza)
        {
            var material = _buscaMaterialServico.BuscarMaterial(codigoProduto);

            var nautureza = _buscaMaterialServico.ObterNatureza(codigoNatureza);

            if (nautureza is not null)
            {
                if (!nautureza.BoolEstoque || !UsaControleEstoqueConfiguracaoTelaOrigem())
                    return true;
            }

            var msg = new StringBuilder();
            msg.AppendLine("Quantidade solicitada indisponível em estoque." + Environment.NewLine);
            msg.AppendLine($"Estoque disponível: {estoqueDisponivel}");
            msg.AppendLine($"Quantidade outros pedidos: {quantidadeSolicitaOutrosPedidosPendentes}");
            msg.AppendLine($"Quantidade solicitada no pedido atual: {quantidadeSolicitada}");
            msg.AppendLine($"Produto: {material.Codigo} - {material.Descricao}");

            if (alertarEstoque)
            {
                msg.AppendLine(Environment.NewLine + "Deseja inserir esse item sem estoque?");
                return MessageBox.Show(msg.ToString(),
                    Application.ProductName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes;
            }

            MessageBox.Show(msg.ToString(),
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);

            return false;
        }

        /// <summary>
        /// Returns true when the lot is acceptable and false with mensagem set to the reason.
        /// Checks run in a fixed order and stop at the first failure: missing lot, no balance,
        /// expiry, missing entry date, missing or past due date, no net kardex balance. On success
        /// mensagem is set to empty. Lot checks apply only to products under lot control, natures
        /// that move stock and origins whose configuration validates stock.
        /// </summary>
        public bool VerificarLote(int codigoLancamento, int codigoProduto, int codigoLote, ref string mensagem, int? codigoNatureza, bool gravacaoAutomaticaLote = false)
        {
            if (!UsaControleLote(codigoProduto))
                return true;

            // A missing nature code becomes 0, which makes the decision come from the material's
            // own nature.
            if (!NaturezaMovimentaEstoque(codigoNatureza.GetValueOrDefault(), codigoProduto, codigoLancamento))
                return true;

            // Read before the configuration check even though it is only used inside it. In the
            // date modes this is the first lot of the product rather than the requested lot.
            var lote = ObterLotesConformeTipoBuscaAutomatica(codigoProduto, codigoLote).FirstOrDefault();
            var tipoBuscaAutomatica = ObterTipoBuscaLoteAutomatica();

            // When the origin does not validate stock, every lot passes, including lot 0.
            if (UsaControleEstoqueConfiguracaoTelaOrigem())
            {
                if (lote is null)
                {
                    mensagem = "Lote inválido!";
                    return false;
                }

                // Uses the kardex balance built for the list, which is entries minus exits for
                // this company and branch.
                if (lote.NumeroEstoque <= 0)
                {
                    mensagem = "Quantidade indísponivel para o lote informado.";
                    return false;
                }

                // The lot record is looked up by the requested code. Expiry counts only when
                // ValidarDataVencimento is true and the due date is earlier than DateTime.Now,
                // which includes the time of day.
                var loteQualquer = _loteRepositorio.ObterLote(codigoLote == lote.CodigoLote ? lote.CodigoLote : codigoLote);
                if (loteQualquer != null && loteQualquer.DataVencimento < DateTime.Now && loteQualquer.ValidarDataVencimento == true)
                {
                    mensagem = "Lote informado encontra-se vencido.";
                    return false;
                }

                // Automatic lot writes and lot code 0 skip the entry-date requirement.
                if (tipoBuscaAutomatica == BD.Enumeradores.TipoBuscaAutomaticaLote.DataEntrada && !gravacaoAutomaticaLote && codigoLote > 0)
                {
                    var loteNew = _loteRepositorio.ObterLote(codigoLote);
                    if (loteNew == null || loteNew.DataEntrada == default)
                    {
                        mensagem = "Lote inválido! Não possui data de entrada.";
                        return false;
                    }
                }

                if (tipoBuscaAutomatica == BD.Enumeradores.TipoBuscaAutomaticaLote.DataVencimento && !gravacaoAutomaticaLote && codigoLote > 0)
                {
                    var loteNew = _loteRepositorio.ObterLote(codigoLote);

                    // Companies in the odontological products branch compare the tax-suspension
                    // due date instead of the ordinary due date.
                    var empresaRamoOdontologico = _empresa is not null && _empresa.RamoAtividade == Entities.Empresa.Enum.RamoAtividade.Produtos_Odontologicos;

                    if (loteNew == null || loteNew.DataVencimento == default)
                    {
                        mensagem = "Lote não possui data de validade!";
                        return false;
                    }

                    // Example: with a due date of today at 00:00, a check at 10:00 finds the lot
                    // expired when validation is on.
                    if ((!empresaRamoOdontologico ? loteNew.DataVencimento : loteNew.DataVencimentoSuspensaoTributos) < DateTime.Now && loteNew.ValidarDataVencimento == true)
                    {
                        mensagem = "Lote vencido!";
                        return false;
                    }
                }

                // Final check against the net kardex balance of the requested lot itself, which
                // also covers the date modes where the lot read above may be another one.
                if (ObterEstoqueDisponivel(codigoProduto, codigoLote) <= 0)
                {
                    mensagem = "Lote inválido! Não possui saldo.";
                    return false;
                }
            }

            // Cleared on success, so a message from an earlier call does not linger in the
            // caller's variable.
            mensagem = string.Empty;
            return true;

        }

        /// <summary>
        /// Decides whether the nature moves stock. Code 0 derives the nature from the launch and
        /// material; a given code that is not found counts as moving stock.
        /// </summary>
        private bool NaturezaMovimentaEstoque(int codigoNatureza, int codigoProduto, int codigoLancamento)
        {
            if (codigoNatureza == 0)
                return ObterMovimentacaoEstoqueNaturezaMaterial(codigoProduto, codigoNatureza, codigoLancamento);

            var natureza = _buscaMaterialServico.BuscarNatureza(codigoNatureza);

            // Unknown natures default to true, so lot checks still run for them.
            return natureza is null ? true : natureza.MovimentaEstoque;
        }

        /// <summary>
        /// Derives the stock effect when no nature was given. An outgoing nature from the tax grid
        /// for the product wins when it is above 0. Otherwise the material's nature is used, picked
        /// by whether the branch and the launch's entity share a state. A missing material, or no
        /// nature found either way, gives false.
        /// </summary>
        private bool ObterMovimentacaoEstoqueNaturezaMaterial(int codigoProduto, int codigoNatureza, int codigoLancamento)
        {
            // ObterOrigemLancamento throws for origins without a payment-origin mapping, so this
            // path fails for those origins.
            var lancamento = _repositorioFaturamento.ObterLancamento(ObterOrigemLancamento(), codigoLancamento);

            var buscaMaterialServico = new BuscaMaterialServico(_contexto);
            var material = buscaMaterialServico.BuscarMaterial(codigoProduto);

            if (material is not null)
            {
                var entidade = _contexto.BuscarTodosRegistros<Entidade>(x => x.Codigo == lancamento.CodigoEntidade).FirstOrDefault();
                var parametros = new BuscaGradeTributariaServico(_contexto, ObterOrigemLancamento(), codigoLancamento).Buscar(Convert.ToInt32(codigoProduto));

                // A grid value of 0 falls through to the material's nature instead of returning.
                if (parametros != null && parametros.CodigoCmeSaida.HasValue)
                {
                    if (parametros.CodigoCmeSaida > 0)
                        return _buscaMaterialServico.BuscarNatureza(parametros.CodigoCmeSaida.GetValueOrDefault()).MovimentaEstoque;

                    if (codigoNatureza > 0)
                        return _buscaMaterialServico.BuscarNatureza(codigoNatureza).MovimentaEstoque;
                }

                var codigoNaturezaMaterial = ObterCodigoNaturezaMaterial(codigoProduto, entidade.Codigo);

                // The material nature code is looked up as a Cme row and its stock flag is
                // returned.
                if (codigoNaturezaMaterial > 0)
                    return _contexto.BuscarTodosRegistros<Cme>(x => x.CodigoCme == codigoNaturezaMaterial).FirstOrDefault().BoolEstoque;
            }

            return false;
        }

        /// <summary>
        /// Returns the material's in-state nature code when the branch's entity and the launch's
        /// entity are in the same state, and its out-of-state code otherwise. The result is 0 when
        /// either entity or the chosen code is missing. Example: branch and customer in the same
        /// state give CodigoCmeDUF.
        /// </summary>
        public int ObterCodigoNaturezaMaterial(int codigoProduto, int codigoEntidadeLancamento)
        {
            var buscaMaterialServico = new BuscaMaterialServico(_contexto);

            Material material = buscaMaterialServico.BuscarMaterial(codigoProduto);

            // The branch's own entity supplies its city, which is compared with the launch
            // entity's city.
            Filial filial = _contexto.BuscarTodosRegistros<Filial>(x => x.Codigo == _codigoFilial).FirstOrDefault();
            Entidade entidadeFilial = _contexto.BuscarTodosRegistros<Entidade>
                (x => x.Codigo == filial.CodigoEntidade).FirstOrDefault();
            Entidade entidadeLancamento = _contexto.BuscarTodosRegistros<Entidade>(x => x.Codigo == codigoEntidadeLancamento).FirstOrDefault();

            if (entidadeFilial != null && entidadeLancamento != null)
            {
                int retorno = default;

                // Only the state of the two cities is compared; different cities in the same state
                // count as in-state.
                if (ObterDadosCidade(entidadeFilial.CodigoCidade).Uf == ObterDadosCidade(entidadeLancamento.CodigoCidade).Uf)
                {
                    retorno = material.CodigoCmeDUF ?? 0;
                }
                else
                {
                    retorno = material.CodigoCmeFUF ?? 0;
                }

                return retorno;
            }

            return 0;

        }

        /// <summary>
        /// Maps the launch origin to the payment origin used to load the launch record. Other notes
        /// map to Translado, and origins with no counterpart throw NotImplementedException.
        /// </summary>
        private OrigemPagamento ObterOrigemLancamento()
        {

            switch (_origemLancamento)
            {
                case Negocios.Fcp.Enum.OrigemLancamento.NotaVenda:
                    return OrigemPagamento.NotaFiscal;
                case Negocios.Fcp.Enum.OrigemLancamento.Orcamento:
                    return OrigemPagamento.Orcamento;
                case Negocios.Fcp.Enum.OrigemLancamento.OutrasNotas:
                    return OrigemPagamento.Translado;
                case Negocios.Fcp.Enum.OrigemLancamento.Pedido:
                    return OrigemPagamento.Pedido;
                case Negocios.Fcp.Enum.OrigemLancamento.TransferenciaFilial:
                    throw new NotImplementedException($"Origem {_origemLancamento} não implementada!");
                case Negocios.Fcp.Enum.OrigemLancamento.NotaEntrada:
                    return OrigemPagamento.NotaEntrada;
                case Negocios.Fcp.Enum.OrigemLancamento.Fracionamento:
                    throw new NotImplementedException($"Origem {_origemLancamento} não implementada!");
                case Negocios.Fcp.Enum.OrigemLancamento.ContagemEstoque:
                    throw new NotImplementedException($"Origem {_origemLancamento} não implementada!");
                case Negocios.Fcp.Enum.OrigemLancamento.Requisicao:
                    return OrigemPagamento.Requisicao;
                case Negocios.Fcp.Enum.OrigemLancamento.OrdemProducao:
                    return OrigemPagamento.OrdemProducao;
                case Negocios.Fcp.Enum.OrigemLancamento.OrdemServico:
                    return OrigemPagamento.OrdemServico;
                case Negocios.Fcp.Enum.OrigemLancamento.DeclaracaoImportacao:
                    throw new NotImplementedException($"Origem {_origemLancamento} não implementada!");
                case Negocios.Fcp.Enum.OrigemLancamento.PreVenda:
                    return OrigemPagamento.PreVenda;
                case Negocios.Fcp.Enum.OrigemLancamento.NaoInformado:
                    throw new NotImplementedException($"Origem {_origemLancamento} não implementada!");
                default:
                    throw new NotImplementedException($"Origem {_origemLancamento} não implementada!");
            }
        }

        /// <summary>
        /// Returns null when the city code has no row.
        /// </summary>
        private Cidade ObterDadosCidade(int codigoCidade)
        {
            return _contexto.BuscarTodosRegistros<Cidade>(x => x.Codigo == codigoCidade).FirstOrDefault();
        }

        /// <summary>
        /// Inserts the lot and material pair only when it is not already stored, so repeated calls
        /// with the same pair add nothing.
        /// </summary>
        public void GerarMaterialEstoqueLotes(MaterialEstoqueLote materialEstoqueLote)
        {
            if (_buscaMaterialServico.ExisteMaterialEstoqueLote(materialEstoqueLote.CodigoLote, materialEstoqueLote.CodigoMaterial))
                return;

            _buscaMaterialServico.InserirMaterialEstoqueLote(materialEstoqueLote);
        }

        #endregion
    }
}
