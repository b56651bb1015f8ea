/*
 * Creates and updates accounting records for a registered entity, and inserts the accounting rows
 * for a supplier's payable settlement. The user, branch and company codes are fixed at
 * construction and stamped on every record built here. GerarPlanoContasAutomaticamente decides the
 * route. If the company generates accounts automatically, it creates or renames a client account
 * and a supplier account in the chart of accounts, for one company or for every company. Otherwise
 * it links the entity to the configured advance account. New account codes come from
 * ProximaInsercaoCodigoConta, which can throw when a configured range is full.
 */
using System;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Negocios.Financeiro;
using Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Padroes;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
   public class BuscaContabilizacaoServico
   {
      private readonly BancoContextoBase _contexto;
      private readonly EmpresaRepositorio _empresaRepositorio;
      private readonly BuscaContabilidade _buscaContabilidade;
      private readonly FinanceiroRepositorio _repositorioFinanceiro;
      private readonly int _codigoUsuario;
      private readonly int _codigoFilial;
      private readonly int _codigoEmpresa;

      public BuscaContabilizacaoServico(int codigoUsuario, int codigoFilial, int codigoEmpresa)
      {
         // The context comes from the IoC kernel and is shared by the company and accounting
         // lookups and by every insert and update. The financial repository is not given this
         // context.
         _contexto       = IoC.Kernel.Get<BancoContexto>();
         _empresaRepositorio = new EmpresaRepositorio(_contexto);
         _buscaContabilidade = new BuscaContabilidade(_contexto);
         _codigoUsuario = codigoUsuario;
         _codigoFilial  = codigoFilial;
         _codigoEmpresa = codigoEmpresa;
         _repositorioFinanceiro = new FinanceiroRepositorio(RepositorioBaseEmpresarial.ObterInstancia);
      }

      /// <summary>
      /// Fills an existing or a new record the same way, so an update also overwrites DataCadastro.
      /// The financial configuration for the company and branch is read again on every call.
      /// </summary>
      private ContaContabilEntidade PopularContaContabilEntidade(Entidade cliente, ContaContabilEntidade contaContabilEntidade)
      {
         contaContabilEntidade.CodigoUsuario = _codigoUsuario;
         contaContabilEntidade.CodigoUsuarioAtualizou = _codigoUsuario;
         contaContabilEntidade.CodigoEmpresa = _codigoEmpresa;
         contaContabilEntidade.CodigoContaContabilCliente = _repositorioFinanceiro.ObterConfiguracao(_codigoEmpresa, _codigoFilial).ContaContabilAdiantamento;
         contaContabilEntidade.CodigoEntidade = cliente.Codigo;
         contaContabilEntidade.AdiantamentoCliente = true;
         contaContabilEntidade.DataAtualizacao = DateTime.Now;
         contaContabilEntidade.DataCadastro = DateTime.Now;
         return contaContabilEntidade;
      }

      /// <summary>
      /// Nature, attribute and classification switch together: a supplier gets 'C', 2 and the
      /// supplier classification, and a client gets 'D', 1 and the client classification. Attribute
      /// 1 or 2 must match the value InserirAtualizarContabilPlanoContas searches by, or existing
      /// accounts are not found and duplicates get inserted.
      /// </summary>
      private PlanoConta PopularContaContabilClienteFornecedor(Entidade cliente, Empresa empresa, PlanoContaConfiguracao planoContaConfiguracao, bool fornecedor)
      {
         PlanoConta planoConta = new PlanoConta();
         // Can throw when the configured client or supplier range has no free code left.
         planoConta.CodigoConta = ProximaInsercaoCodigoConta(planoContaConfiguracao, empresa.Codigo, fornecedor);
         planoConta.DescricaoConta = cliente.Nome;
         planoConta.CpfCnpj = cliente.NumeroCPFCNPJ;
         planoConta.DescricaoClassificacao = fornecedor ? planoContaConfiguracao.ClassificacaoFornecedor : planoContaConfiguracao.ClassificacaoCliente;
         planoConta.CodigoEntidade = cliente.Codigo;
         planoConta.Abreviacao = UtilitarioTexto.AbreviarPrimeiroCaracterPorPalavra(cliente.Nome, 10);
         planoConta.NumeroNatureza = fornecedor ? 'C' : 'D';
         planoConta.NumeroNivel = 5;
         planoConta.Atributo = fornecedor ? 2 : 1;
         planoConta.CodigoEmpresa = empresa.Codigo;
         planoConta.CodigoUsuario = _codigoUsuario;
         planoConta.CodigoUsuarioAtualizou = _codigoUsuario;
         planoConta.DataCadastro = DateTime.Now;
         planoConta.DataAtualizacao = DateTime.Now;
         planoConta.Ativo = true;
         return planoConta;
      }

      /// <summary>
      /// The supplier code is looked up from the entry before the settlement query. The branch
      /// comes from the parameter, not from the constructor. Each returned row is inserted on its
      /// own through the shared context.
      /// </summary>
      public void ContabilizarFornecedor(int codigoLancamento, int numeroParcela, int codigoItem, int origem, int codigoFilial)
      {
         //Obtendo o codigo do fornecedor que vai ser usado no baixa de contas a pagar contabilidade.
         int codigoFornecedor = _repositorioFinanceiro.ObterCodigoFornecedor(codigoLancamento);
         _repositorioFinanceiro.BuscarContabilidadeContasAPagarBaixas(codigoLancamento, codigoFilial, numeroParcela, codigoItem, codigoFornecedor, origem).ForEach(item => _contexto.Inserir(item));
      }

      public void GerarPlanoContasAutomaticamente(Entidade cliente)
      {
         try
         {
            Empresa empresa = _empresaRepositorio.BuscarEmpresa(_codigoEmpresa);
            PlanoContaConfiguracao planoContaConfiguracao = new PlanoContaConfiguracao();
            // When the company does not generate accounts automatically, no chart-of-accounts
            // entry is made. Only the entity's advance-account link is created or refreshed.
            if (empresa.GeraContaContabilAutomatica)
            {
               // A system-wide default decides whether the accounts go into every company's chart
               // or only into the current company's chart.
               bool criarContaContabilPlanoTodasEmpresas = new BuscarConfiguracaoPadraoSistemaServico(_contexto).BuscarConfiguracaoPadraoSistema().CriarContaContabilPlanoTodasEmpresas;
               if (criarContaContabilPlanoTodasEmpresas)
               {
                  foreach (Empresa emp in _empresaRepositorio.BuscarEmpresas())
                  {
                     planoContaConfiguracao = _buscaContabilidade.BuscarPlanoContaConfiguracao(emp.Codigo);
                     // A company with no account configuration is skipped, and the loop goes on
                     // with the next one. The single-company branch below returns instead.
                     if (planoContaConfiguracao == null)
                        continue;

                     InserirAtualizarContabilPlanoContas(cliente, emp, planoContaConfiguracao);
                     InserirAtualizarContabilPlanoContas(cliente, emp, planoContaConfiguracao, true);
                  }
               }
               else
               {
                  planoContaConfiguracao = _buscaContabilidade.BuscarPlanoContaConfiguracao(empresa.Codigo);
                  if (planoContaConfiguracao == null)
                     return;

                  InserirAtualizarContabilPlanoContas(cliente, empresa, planoContaConfiguracao);
                  InserirAtualizarContabilPlanoContas(cliente, empresa, planoContaConfiguracao, true);
               }
            }
            else
               InserirAtualizarContaContabilEntidade(cliente);
         }
         catch (Exception ex)
         {
            // Only the message is kept in the new exception. The inner exception and its stack
            // trace are dropped.
            throw new Exception(ex.Message);
         }
      }

      public void InserirAtualizarContabilPlanoContas(Entidade cliente, Empresa empresa, PlanoContaConfiguracao planoContaConfiguracao, bool fornecedor = false)
      {
         int atributo = fornecedor ? 2 : 1;
         // An existing account is matched by company, entity and attribute. If nothing is found a
         // new one is built. If one is found, only its description is refreshed with the current
         // name, and its code, classification and nature stay as they are.
         PlanoConta planoConta = _buscaContabilidade.BuscarPlanoContaMatrizFilial(empresa, cliente, atributo);
         try
         {
            if (planoConta == null)
               _contexto.Inserir(PopularContaContabilClienteFornecedor(cliente, empresa, planoContaConfiguracao, fornecedor));
            else
            {
               planoConta.DescricaoConta = cliente.Nome;
               _contexto.Atualizar(planoConta);
            }
         }
         catch (Exception ex)
         {
            throw new Exception(ex.Message);
         }
      }

      public void InserirAtualizarContaContabilEntidade(Entidade entidade)
      {
         // Works as an upsert keyed by the entity code. Both the insert path and the update path
         // go through PopularContaContabilEntidade.
         ContaContabilEntidade contaContabilEntidade = _buscaContabilidade.BuscarContaContabilEntidade(entidade.Codigo);
         if (contaContabilEntidade == null)
            _contexto.Inserir(PopularContaContabilEntidade(entidade, new ContaContabilEntidade()));
         else
            _contexto.Atualizar(PopularContaContabilEntidade(entidade, contaContabilEntidade));
      }

      /// <summary>
      /// With a range configured, for example 1000 to 1999: no account yet (0) gives 1000, a last
      /// code of 1500 gives 1501, and a last code of 1999 throws. Without a range (start of 0 or
      /// less), the result is the company's last code plus one, so 250 gives 251.
      /// </summary>
      public int ProximaInsercaoCodigoConta(PlanoContaConfiguracao planoContaConfiguracao, int codigoEmpresa, bool fornecedor = false)
      {
         int codigoCtbInicial = fornecedor ? planoContaConfiguracao.ContaCtbFornecedorInicial : planoContaConfiguracao.ContaCtbClienteInicial;
         int codigoCtbFinal   = fornecedor ? planoContaConfiguracao.ContaCtbFornecedorFinal : planoContaConfiguracao.ContaCtbClienteFinal;

         if (codigoCtbInicial > 0)
         {
            int codigoCtbCadastrado = _buscaContabilidade.BuscarUltimoCodigoPlanoContaCadastrado(codigoEmpresa, codigoCtbInicial, codigoCtbFinal);
            if (codigoCtbCadastrado == 0)
               return codigoCtbInicial;
            else if (codigoCtbCadastrado == codigoCtbFinal)
               throw new Exception("Não Foi Possível Gerar a Conta Contábil!" + Environment.NewLine + "O Limite da Configuração Inicial/Final excedeu o Limite.");
            else
               return codigoCtbCadastrado + 1;
         }
         else
            return _buscaContabilidade.BuscarUltimoCodigoPlanoContaCadastrado(codigoEmpresa) + 1;
      }
   }
}
