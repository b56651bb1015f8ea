/*
 * Imports orders from an e-commerce platform into the enterprise database as sales orders.
 * ExecutarIntegracao picks the order numbers, either from the platform's order list or from stored
 * error logs, and ImportarPedidos fetches each order. Orders with no link record are created:
 * payment check, client, header, link row, items and shipments, in that order. Orders already
 * linked only get their status updated. Failures are collected in _logsErro rather than thrown,
 * and the run reports success only when that list stays empty. The branch loaded at construction
 * supplies the seller code and the branch-side state used to choose each item's tax nature.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Estoque.Cadastros;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Filial;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca;
using Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.FilialRepositorio;
using Mivorio.Empresarial.Repositorio.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    /// <summary>
    /// Classe responsável pela gravação de Pedido de Vendas
    /// </summary>
    public class ServicoPedido : ServicoPedidoBase
    {
        /// <summary>
        /// Branch loaded once per instance. Its CodigoEntidade is the seller on every header and
        /// item, and it also locates the branch's city when the item nature is chosen by state.
        /// </summary>
        private Filial _filial;

        /// <summary>
        /// BuscarFilial reads _repositorio and _configuracaoFilial, so it runs in the constructor
        /// body, after the base constructor.
        /// </summary>
        public ServicoPedido(IRepositorioBase repositorioBase,
                             ConfiguracaoPedido configuracaoFilial,
                             int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario)
        {
            BuscarFilial();
        }

        public ServicoPedido(IRepositorioBase repositorioBase,
                             int codigoEmpresa,
                             int codigoFilial,
                             int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario)
        {
            BuscarFilial();
        }

        private void BuscarFilial()
        {
            // ObterFilial takes the branch code first and the company code second.
            _filial = new FilialRepositorio(_repositorio).ObterFilial(_configuracaoFilial.CodigoFilial, _configuracaoFilial.CodigoEmpresa);
        }

        /// <summary>
        /// Looks up an existing registry entry for the client with raw SQL. If the entry is not yet
        /// flagged as a client, it is flagged before its code is returned. A null result tells
        /// CadastrarPedido to register a new entity instead.
        /// </summary>
        private int? BuscarCodigoCliente(Cliente cliente)
        {            
            var cadastroEntidade = _repositorio.BuscarPorQuery(RetornarSqlPesquisaDadosCliente(cliente));

            if (cadastroEntidade != null)
            {
                if (!cadastroEntidade.DefinidoCliente)
                    _repositorio.Query(RetornarSqlDefinirEntidadeCliente(cadastroEntidade.CodigoCliente));

                return cadastroEntidade.CodigoCliente;
            }
            return null;
        }
        
        /// <summary>
        /// Método responsável pela gravação de um Novo Pedido
        /// </summary>
        /// <param name="pedido"></param>
        private void CadastrarPedido(PedidoEcommerce pedido)
        {            
            // Orders whose platform status is not allowed by the configuration are skipped here;
            // that check has already logged the reason.
            if (!ValidarStatusImportacaoPedidoIntegracao(pedido))
                return;

            // A null header means the payment method failed validation and the error was already
            // logged, so nothing is inserted.
            var pedidoGravar = RetornarDadosCabecalhoPedido(pedido);

            if (pedidoGravar != null)
            {
                try
                {
                    // The lookup runs first. Only when it returns null is a new Entidade inserted,
                    // and the generated key from InserirGerador becomes the order's client. Items
                    // and shipments follow the header because both need the codigoPedido it
                    // generates.
                    pedidoGravar.CodigoEntidade = BuscarCodigoCliente(pedido.Cliente) ?? _repositorio.InserirGerador(RetornarDadosClientesCadastrar(pedido));
                    var codigoPedido = InserirPedido(pedidoGravar, pedido);
                    InserirItens(pedido, codigoPedido);
                    InserirEnvio(pedido, codigoPedido);
                }
                catch (ExcecaoEcommerce ex)
                {
                    _logsErro.Add(GerarLog(pedido, ex));
                }
                catch (Exception ex)
                {
                    // Any other exception is wrapped as FalhaInesperada with the original message,
                    // so every failure is logged the same way and the loop goes on to the next
                    // order.
                    _logsErro.Add(GerarLog(pedido, new ExcecaoEcommerce(Erro.FalhaInesperada, ex.Message)));
                }
            }            
        }

        private void AlterarPedidoEmpresarial(PedidoEcommerce pedido)
        {
            // The link table ties the platform number to the internal order. When no row exists,
            // the method does nothing and logs nothing.
            var pedidoDadosEcommerce = _repositorio.BuscarPorQueryGerador<PedidoDadosEcommerce>($"CD_PEDIDO_ECOMMERCE = {pedido.Numero}");

            if (pedidoDadosEcommerce != null)
            {
                try
                {
                    var pedidoAlterar = _repositorio.BuscarPorQueryGerador<Pedido>($"CD_PEDIDO = {pedidoDadosEcommerce.CodigoPedido}");
                    // On an existing order only the status is refreshed. Items, values and client
                    // data are left as they were.
                    AlterarPedido(pedidoAlterar, pedido);                    
                }
                catch (ExcecaoEcommerce ex)
                {
                    _logsErro.Add(GerarLog(pedido, ex));
                }
                catch (Exception ex)
                {
                    _logsErro.Add(GerarLog(pedido, new ExcecaoEcommerce(Erro.FalhaInesperada, ex.Message)));
                }
            }
        }

        private void AlterarPedido(Pedido pedidoAlterar, PedidoEcommerce pedido)
        {           
            // Maps the platform situation code to the internal status and saves it through
            // RepositorioEcommerce, passing an empty string as the second argument.
            pedidoAlterar.CodigoStatus = BuscarCodigoStatus(pedido.Situacao.CodigoExterno);
            new RepositorioEcommerce(_repositorio).AtualizarEntidade(pedidoAlterar,"");
        }

        /// <summary>
        /// Repositorio responsável em inserir o pedido cabeçalho e os dados de pedido
        /// </summary>
        /// <param name="pedidoGravar"></param>
        /// <param name="pedido"></param>
        /// <returns></returns>

        private int InserirPedido(Pedido pedidoGravar, PedidoEcommerce pedido)
        {
            // Stores the platform number in the note, for example "Pedido eCommerce 1234".
            pedidoGravar.Observacao = $"Pedido eCommerce {pedido.Numero}";

            pedidoGravar.CodigoStatus = BuscarCodigoStatus(pedido.Situacao.CodigoExterno);

            // Replaces the ValorDesconto copied by GerarNovoPedido, so a positive coupon value
            // takes priority over the order's own discount.
            pedidoGravar.ValorDesconto = ValidarValorDesconto(pedido);

            // The header goes in first so that its generated key can be used by the link row, the
            // items and the shipments.
            var codigoPedido = _repositorio.InserirGerador(pedidoGravar);

            // This link row is what ImportarPedidos and AlterarPedidoEmpresarial later use to
            // recognise the order as already integrated.
            _repositorio.InserirGerador(RetornarDadosCabecalhoPedidoEcommece(codigoPedido, pedido));

            return codigoPedido;
        }

        /// <summary>
        /// A coupon value wins when it is above zero. Otherwise the order discount is used when
        /// above zero, and otherwise zero. For example, coupon 15 with discount 20 gives 15; no
        /// coupon with discount 20 gives 20; coupon 0 with discount −5 gives 0.
        /// </summary>
        private decimal ValidarValorDesconto(PedidoEcommerce pedido)
        {
            if (pedido.CupomDesconto.Valor.HasValue)
            {                
                if(pedido.CupomDesconto.Valor.Value > 0.0M)
                    return Convert.ToDecimal(pedido.CupomDesconto.Valor);
            }

            if (pedido.ValorDesconto > 0.0M)
                return pedido.ValorDesconto;

            return 0.00M;
        }

        /// <summary>
        /// Método responsável pela insereção dos Itens de Pedidos
        /// </summary>
        /// <param name="pedido"></param>
        /// <returns></returns>
        private void InserirItens(PedidoEcommerce pedido, int codigoPedido)
        {
            // ToList maps every item, including the material and nature lookups, before any item
            // is inserted. A lookup failure therefore stops the order before any item row is
            // written.
            pedido.Itens.Select(x => RetornarDadosCabecalhoPedidoItem(x, codigoPedido, pedido)).ToList()
                .ForEach(x => _repositorio.InserirGerador(x));
        }

        private void InserirEnvio(PedidoEcommerce pedido, int codigoPedido)
        {
            // Each shipment keeps only its platform code, linked to the new order.
            pedido.Envios.Select(x => RetornarDadosEnvio(x.CodigoExterno, codigoPedido)).ToList()
                .ForEach(x => _repositorio.InserirGerador(x));
        }

        private PedidoEnvio RetornarDadosEnvio(int codigoExterno, int codigoPedido)
        {
            // Both dates take DateTime.Now at full time, unlike the header, which stores date
            // only.
            return new PedidoEnvio
            {
                CodigoExterno = codigoExterno,
                CodigoPedido = codigoPedido,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now
            };
        }

        private PedidoItem RetornarDadosCabecalhoPedidoItem(ItemPedido item, int codigoPedido, PedidoEcommerce pedido)
        {
            // The material comes from the link between the platform product code and the internal
            // catalogue. Unit is fixed to code 1 "N", weight defaults to 0, and both total fields
            // take PrecoSubTotal.
            var pedidoItem = new PedidoItem
            {
                CodigoLancamento = codigoPedido,
                CodigoItem = item.Linha,
                CodigoMaterial = new BuscaMaterialServico(IoC.Kernel.Get<BancoContexto>()).BuscarMaterialVinculadoComEcommerce(item.Codigo).Codigo,
                ValorTotal = item.PrecoSubTotal,
                Material = item.Nome,
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAt = _codigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                Quantidade = item.Quantidade,
                Peso = item?.Peso ?? 0.00M,
                CodigoUnidade = 1,
                Unidade = "N",
                CodigoVendedor = _filial.CodigoEntidade,
                ValorUnitario = item.PrecoVenda,
                ValorTotalLiquido = item.PrecoSubTotal,
            };

            // The nature depends on the resolved material code. When none is found, the item keeps
            // empty CME fields.
            var cmeItem = ObterNaturezaProduto(codigoPedido, pedidoItem.CodigoMaterial, pedido);

            if (cmeItem != null)
            {
                pedidoItem.CodigoCme = cmeItem.CodigoCme;
                pedidoItem.Cme = cmeItem.Descricao;
            }

            return pedidoItem;
        }

        /// <summary>
        /// Picks the item's CME in two steps. First it tries the tax grid for this order and
        /// material and uses its exit CME. Failing that, it uses the material's own CMEs:
        /// CodigoCmeDUF when branch and client share a state, CodigoCmeFUF otherwise. For example,
        /// a branch in SP with a client in SP gives DUF; a client in RJ gives FUF. It returns null
        /// when the material, the branch entity or the client entity is not found.
        /// </summary>
        private Entities.Contabilidade.Cme ObterNaturezaProduto(int codigoPedido, long codigoMaterial, PedidoEcommerce pedido)
        {
            var contexto = IoC.Kernel.Get<BancoContexto>();
            var natureza = new BuscaGradeTributariaServico(contexto, OrigemPagamento.Pedido, codigoPedido, null).Buscar(Convert.ToInt32(codigoMaterial));

            if (natureza != null && natureza.CodigoCmeSaida != null)
                return ObterDadosNatureza(Convert.ToInt32(natureza.CodigoCmeSaida));

            var buscarMaterial = new BuscaMaterialServico(IoC.Kernel.Get<BancoContexto>()).BuscarMaterial(codigoMaterial);

            if (buscarMaterial != null)
            {
                // Single quotes are doubled because the CPF is placed inside a quoted literal in
                // the filter below. The client is matched by the unformatted CPF/CNPJ column.
                var cpfCliente = pedido.Cliente.NumeroCPF?.Replace("'", "''");
                var buscarFilial = _repositorio.BuscarPorQueryGerador<Entidade>($"CD_ENTIDADE = {_filial.CodigoEntidade}");
                var buscarCliente = _repositorio.BuscarPorQueryGerador<Entidade>($"NR_CPFCNPJ_SEM_FORMATO = '{cpfCliente}'");

                if (buscarFilial != null && buscarCliente != null)
                {
                    // Compares the UF of the branch's city with the UF of the client's city.
                    var ufFilial = ObterDadosCidade(buscarFilial.CodigoCidade).UF;
                    var ufCliente = ObterDadosCidade(buscarCliente.CodigoCidade).UF;

                    if (ufFilial == ufCliente)
                        return ObterDadosNatureza(Convert.ToInt32(buscarMaterial.CodigoCmeDUF));
                    else
                        return ObterDadosNatureza(Convert.ToInt32(buscarMaterial.CodigoCmeFUF));
                }
            }
            return null;
        }

        private Cidade ObterDadosCidade(int codigoCidade)
        {
            // Builds a key filter on CD_CIDADE for the generic lookup.
            return _repositorio.BuscarPorQueryGerador<Cidade>($"CD_CIDADE = {codigoCidade}");
        }

        private Entities.Contabilidade.Cme ObterDadosNatureza(int codigoNatureza)
        {
            // Builds a key filter on CD_CME for the generic lookup.
            return _repositorio.BuscarPorQueryGerador<Entities.Contabilidade.Cme>($"CD_CME = {codigoNatureza}"); ;
        }

        /// <summary>
        /// Turns an exception into a log entry keyed by the order number. Origin is always
        /// Repositorio and the service type comes from _servicoAtual.
        /// </summary>
        private LogErro GerarLog(PedidoEcommerce pedido, ExcecaoEcommerce erro)
        {
            return new LogErro
            {
                CodigoRegistro = pedido.Numero,
                Erro = erro.Erro,
                Retorno = erro.Message,
                TipoServico = _servicoAtual,
                Origem = (int)LogOrigem.Repositorio
            };
        }

        /// <summary> 
        /// Método responsável na verificação da forma de pagamento senda válida na integarção com
        /// plataformas e-commerce.
        /// Caso exista forma de pagamento válida, a mesma será utilizada pelo metodo
        /// GerarNovoPedido para os mappings dos dados do pedido de venda.
        /// </summary>
        /// <param name="pedido"></param>
        /// <returns>Retorna um objeto Pedido</returns>
        private Pedido RetornarDadosCabecalhoPedido(PedidoEcommerce pedido)
        {
            // Only the first payment entry decides the payment method; an order with an empty
            // payment list gets an error logged and is skipped.
            if (!pedido.Pagamento.Any())
            {
                _logsErro.Add(GerarLog(pedido, new ExcecaoEcommerce(Erro.FormaPagamentoInexistente, $"Forma de pagamento não informada no pedido Nº: {pedido.Numero}")));
                return null;
            }

            // The external payment code from the first payment entry must exist in the
            // platform-to-internal dictionary. Its mapped value's GetHashCode then selects the
            // enterprise payment method.
            if (Consultas.RetornarFormaPagamentoEcommerce().ContainsKey(pedido.Pagamento.First().FormaPagamento.CodigoExterno))
            {
                var formaPagamento = Consultas.RetornarFormaPagamentoEcommerce()[pedido.Pagamento.First().FormaPagamento.CodigoExterno];

                var formaPagamentoEmpresarial = RetornarFormaPagamentoPorCodigoEcommerce(formaPagamento.GetHashCode());
                
                // A known platform method that has no enterprise counterpart is logged as
                // ParametrosIncorretos, naming the method so it can be linked in the
                // configuration.
                if (formaPagamentoEmpresarial == null)
                {
                    _logsErro.Add(GerarLog(pedido, new ExcecaoEcommerce(Erro.ParametrosIncorretos, $"Necessário vincular a forma de pagamento {formaPagamento.ToString().ToUpper()}, utilizada no pedido Nº: {pedido.Numero}")));
                    return null;
                }

                return GerarNovoPedido(pedido, formaPagamentoEmpresarial);
            }

            // Reached when the external code is missing from the dictionary; the unknown code is
            // written into the log message.
            _logsErro.Add(GerarLog(pedido, new ExcecaoEcommerce(Erro.FormaPagamentoInexistente, $"Forma de pagamento de terceiros inexistente! Forma Pagamento Informada: {pedido.Pagamento.First().FormaPagamento.CodigoExterno}, utilizada no pedido Nº: {pedido.Numero}")));
            return null;
        }

        private bool ValidarStatusImportacaoPedidoIntegracao(PedidoEcommerce pedido)
        {
            // A configured status of zero or less means no filter, so every order passes.
            if (_configuracaoFilial.NumeroStatusPedidoIntegracao <= 0)
                return true;
            
            // Otherwise the order's situation must match a global status whose e-commerce code
            // equals the configured number. For example, with configured 4, an order in situation
            // 4 passes and one in situation 2 is logged and skipped.
            var statusPorPedido = new StatusGlobalServico().BuscarStatusGlobais().Where(x => (int)x.CodigoStatusEcommerce == pedido.Situacao.CodigoExterno).FirstOrDefault();

            if(statusPorPedido != null && (int)statusPorPedido.CodigoStatusEcommerce == _configuracaoFilial.NumeroStatusPedidoIntegracao)
                return true;

            _logsErro.Add(GerarLog(pedido, new ExcecaoEcommerce(Erro.PedidoComConfiguracaoErro, $"Pedido {pedido.Numero} não importado - Status Não Permitido! (Verifique: Pedidos > Configurações > Importar apenas pedidos com status).")));
            return false;
        }

        /// <summary>
        /// Método responsável em efetuar o mapeamento dos do pedido.
        /// </summary>
        /// <param name="pedido"></param>
        /// <param name="formaPagamento"></param>
        /// <returns> retorna o novo pedido </returns>
        private Pedido GerarNovoPedido(PedidoEcommerce pedido, FormaPagamento formaPagamento)
        {
            // The carteira comes from the payment method, or else the lowest-coded carteira.
            // DataEntrega is today plus the first shipment's Prazo, or plus 0 with no shipments;
            // Prazo 5 gives today + 5 days. Valor and ValorMateriais both take ValorTotal, and all
            // dates are truncated to the day.
            return new Pedido
            {
                CodigoCarteira = formaPagamento.CodigoCarteira ?? BuscarCodigoCarteira(),
                CodigoFormaPagamento = formaPagamento.Codigo,
                DataEmissao = pedido.DataCriacao.Date,
                Valor = pedido.ValorTotal,
                ValorFrete = pedido.ValorEnvio,
                ValorDesconto = pedido.ValorDesconto,
                ValorPesoLiquido = pedido.ValorPesoReal,
                ValorMateriais = pedido.ValorTotal,
                CodigoVendedor = _filial.CodigoEntidade,
                CodigoEmpresa = _configuracaoFilial.CodigoEmpresa,
                CodigoFilial = _configuracaoFilial.CodigoFilial,
                DataCadastro = DateTime.Now.Date,
                DataAtualizacao = DateTime.Now.Date,
                CodigoStatus = BuscarCodigoStatus(pedido.Situacao.CodigoExterno),
                DataEntrega = DateTime.Now.Date.AddDays(pedido.Envios.FirstOrDefault()?.Prazo ?? 0),
                CodigoFrete = _configuracaoFilial.CodigoFrete
            };
        }

        private int BuscarCodigoCarteira()
        {
            // Fallback carteira used when the payment method has none.
            return new FinanceiroRepositorio(_repositorio).ObterCarteiraComMenorCodigo();
        }

        private int BuscarCodigoStatus(int codigoStatus)
        {
            // Creates a new StatusGlobalServico on each call and translates a platform situation
            // code into the internal status code.
            return new StatusGlobalServico().BuscarCodigoStatusIntegracaoEcommerce(codigoStatus);            
        }

        private Entidade RetornarDadosClientesCadastrar(PedidoEcommerce pedido)
        {
            // Builds the new client from the delivery address and customer data. Nome prefers
            // RazaoSocial, InscricaoEstadual falls back to "ISENTO", and CPF is preferred over
            // CNPJ in both document fields. The city code is looked up by city name.
            return new Entidade()
            {
                Cliente = true,
                Bairro = pedido.EnderecoEntrega.Bairro,
                CEP = pedido.EnderecoEntrega.CEP,
                NumeroEndereco = pedido.EnderecoEntrega.Numero,
                Endereco = pedido.EnderecoEntrega.Rua,
                CodigoCidade = _repositorio.BuscarPorQuery<int>(RetornarSqlPesquisaCodigoCidade(pedido.EnderecoEntrega.NomeCidade)),
                CodigoFilial = _configuracaoFilial.CodigoFilial,
                DescricaoComplemento = pedido.EnderecoEntrega.Complemento,
                Nome = pedido.Cliente.RazaoSocial ?? pedido.Cliente.Nome,
                InscricaoEstadual = pedido.Cliente.InscricaoEstadual ?? "ISENTO",
                NomeFantasia = pedido.Cliente.Nome,
                NumeroCPFCNPJ = pedido.Cliente.NumeroCPF ?? pedido.Cliente.NumeroCNPJ,
                NumeroCPFCNPJSemFormatacao = pedido.Cliente.NumeroCPF ?? pedido.Cliente.NumeroCNPJ,
                Ativo = true,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                NumeroDDDCelular = ExtrairDDD(pedido.Cliente.TelefoneCelular),
                NumeroCelular = ExtrairNumero(pedido.Cliente.TelefoneCelular),
                NumeroDDD = ExtrairDDD(pedido.Cliente.TelefonePrincipal),
                Telefone = ExtrairNumero(pedido.Cliente.TelefonePrincipal),
                NumeroDDDTrabalho = ExtrairDDD(pedido.Cliente.TelefoneComercial),
                NumeroTelefoneTrabalho = ExtrairNumero(pedido.Cliente.TelefoneComercial),
                Email = pedido.Cliente.Email,
                DataAniversaio = pedido.Cliente.DataNascimento,
                EnviarDanfePDF = true
            };
        }

        /// <summary>
        /// Takes the first two characters as the area code: "11987654321" gives "11". Inputs that
        /// are null, empty or shorter than 2 give null.
        /// </summary>
        private string ExtrairDDD(string numeroTelefone)
        {
            if (string.IsNullOrEmpty(numeroTelefone) || numeroTelefone.Length < 2)
                return null;

            return numeroTelefone.Substring(0, 2);
        }

        /// <summary>
        /// Drops the first two characters: "11987654321" gives "987654321" and "12345678" gives
        /// "345678". Inputs shorter than 8 characters give null.
        /// </summary>
        private string ExtrairNumero(string numeroTelefone)
        {
            if (string.IsNullOrEmpty(numeroTelefone) || numeroTelefone.Length < 8)
                return null;

            return numeroTelefone.Substring(2);
        }
        /// <summary>
        /// Mapeia para entidade PedidoDadosEcommerce
        /// Fazendo de/para dos campos pertinentes.
        /// </summary>
        /// <param name="codigoPedido"></param>
        /// <param name="pedido"></param>
        /// <returns></returns>
        private PedidoDadosEcommerce RetornarDadosCabecalhoPedidoEcommece(int codigoPedido, PedidoEcommerce pedido)
        {
            // The situation is always recorded as Pago, whatever the platform reported. The coupon
            // code and the platform's dates are copied as received.
            return new PedidoDadosEcommerce
            {
                CodigoPedido = codigoPedido,
                CodigoPedidoEcommerce = pedido.Numero,
                CupomDesconto = pedido.CupomDesconto.Codigo,
                DataVencimento = pedido.DataExpiracao,
                DataCadastroEcommerce = pedido.DataCriacao,
                DataAtualizacaoEcommece = pedido.DataModificacao,
                DescricaoSituacaoEcommerce = SituacaoEcommerce.Pago.ToString(),
                CodigoSituacaoEcommerce = SituacaoEcommerce.Pago.GetHashCode(),
                DataCadastro = DateTime.Now.Date,
                DataAtualizacao = DateTime.Now.Date                
            };
        }

        /// <summary>
        /// Clears stored error logs first, then lists orders from the platform with "20" and null.
        /// The numbers are then filtered and de-duplicated. On an ExcecaoEcommerce the error is
        /// logged under an empty order and an empty list is returned, so nothing is imported.
        /// </summary>
        private List<long> BuscarCodigosPedidos()
        {
            try
            {
                LimparLogsErros();
                var pedidos = ApiEcommerce.OperacoesPedido.ListarMultiplos("20", null);
                return RemoverPedidosComStatusFaturado(pedidos.Select(x => x.Numero).ToList());
            }
            catch (ExcecaoEcommerce ex)
            {
                _logsErro.Add(GerarLog(new PedidoEcommerce(), ex));
                return new List<long>();
            }
        }

        private List<long> RemoverPedidosComStatusFaturado(List<long> pedidos)
        {
            var listaPedidos = new List<long>();
            // Any order number that appears in the list returned by
            // ObterCodigosPedidosNaoFaturados is dropped.
            var codigosPedidosFaturados = new StatusGlobalServico().ObterCodigosPedidosNaoFaturados();

            pedidos.Where(x => !codigosPedidosFaturados.Contains(x)).ToList().ForEach(y =>
            {
                listaPedidos.Add(y);
            });

            return RemoverPedidosDuplicados(listaPedidos);
        }

        /// <summary>
        /// Keeps the first occurrence of each number and preserves order: [5, 3, 5, 7, 3] gives [5,
        /// 3, 7]. The first item is added by the Count check, and the Any check then skips it.
        /// </summary>
        private List<long> RemoverPedidosDuplicados(List<long> pedidos)
        {
            List<long> _pedidos = new List<long>();

            foreach (var item in pedidos)
            {
                if (_pedidos.Count == 0)
                    _pedidos.Add(item);

                if (!_pedidos.Any(x => x == item))
                    _pedidos.Add(item);
            }

            return _pedidos;
        }

        /// <summary>
        /// Retry source. It reads the stored logs, deletes them, and returns their Codigo values as
        /// the order numbers to import again. Orders that fail again add fresh entries to
        /// _logsErro.
        /// </summary>
        private List<long> BuscarCodigosPedidosLog()
        {
            var logsErros = RetornarLogs();

            if (!logsErros.Any())
                return new List<long>();

            // The stored entries are removed before the retry runs.
            _repositorio.Query(RetornarSqlExclusaoRegistroLog(logsErros.Select(x => x.Codigo).ToList()));
            return logsErros.Select(x => x.Codigo).ToList();
        }

        /// <summary>
        /// Same deletion as above, without returning the codes. It runs before a fresh listing.
        /// </summary>
        private void LimparLogsErros()
        {
            var logsErros = RetornarLogs();

            if (logsErros.Any())
                _repositorio.Query(RetornarSqlExclusaoRegistroLog(logsErros.Select(x => x.Codigo).ToList()));
        }

        private void ImportarPedidos(List<long> codigosPedidos)
        {            
            // Link rows are read once before the loop, so an order created earlier in this loop is
            // not in this list.
            var dadosIntegracao = _repositorio.BuscarTodosPorQuery<PedidoDadosEcommerce>(BuscarSqlCodigosIntegradosEmpresarial()).ToList();

            foreach (var codigoPedido in codigosPedidos)
            {
                try
                {
                    // No link row means the order is created; otherwise only its status is
                    // updated. Each branch fetches the full order from the platform by number.
                    if (!dadosIntegracao.Any(x => x.CodigoPedidoEcommerce == codigoPedido))
                        CadastrarPedido(ApiEcommerce.OperacoesPedido.ListarUnico(codigoPedido));
                    else
                        AlterarPedidoEmpresarial(ApiEcommerce.OperacoesPedido.ListarUnico(codigoPedido));
                }
                catch (ExcecaoEcommerce ex)
                {
                    // API failures while fetching are logged with only the order number known.
                    _logsErro.Add(GerarLog(new PedidoEcommerce { Numero = codigoPedido }, ex));
                }
            }            
        }

        /// <summary>
        /// SemRegistrosLog and Completa both import from the platform listing, while
        /// ApenasRegistrosLog retries the numbers taken from stored logs. Any other option imports
        /// nothing, but FinalizarOperacao still runs. The result is true only when no error was
        /// logged during the run.
        /// </summary>
        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    ImportarPedidos(BuscarCodigosPedidos());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    ImportarPedidos(BuscarCodigosPedidosLog());
                    break;
                case OpcaoIntegracao.Completa:
                    ImportarPedidos(BuscarCodigosPedidos());                    
                    break;
            }

            FinalizarOperacao();

            return !_logsErro.Any();
        }
    }
}
