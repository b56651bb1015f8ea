/*
 * Read-only accounting lookups, each running one LINQ query against the database context passed to
 * the constructor and shared by every method. Single-result lookups take the first match through
 * FirstOrDefault, so a miss yields the type's default, null or 0. BuscarDadosMensagemPadrao
 * instead returns the query unexecuted.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Contabilidade
{
    using Empresa = Mivorio.Empresarial.BD.Tabelas.Empresa;
    public class BuscaContabilidade
    {
        private readonly BancoContextoBase _contexto;
        public BuscaContabilidade(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }
        public Cme BuscarCme(int codigoNatureza)
        {
            return _contexto.Cmes.Where(cme => cme.CodigoCme == codigoNatureza).FirstOrDefault();
        }

        public PlanoConta BuscarPlanoConta(int codigoEmpresa, string cpfCnpj, int atributo)
        {
            // cpfCnpj only has to appear somewhere inside the stored CpfCnpj, so a short fragment
            // can match several rows, and only the first one comes back.
            return _contexto.PlanoContas.Where(planoConta => planoConta.CodigoEmpresa == codigoEmpresa &&
                                                             planoConta.CpfCnpj.Contains(cpfCnpj) &&
                                                             planoConta.Atributo == atributo).FirstOrDefault();
        }

        public PlanoConta BuscarPlanoContaMatrizFilial(Empresa empresa, Entidade cliente, int atributo)
        {
            // A row must pass both Where clauses. When UsaContaContabilMatrizFilial is true, the
            // stored document and the client's NumeroCPFCNPJ only need the same first 11
            // characters, so documents sharing that prefix resolve to one account. When it is
            // false, they must be equal.
            return _contexto.PlanoContas.Where(planoContas => planoContas.CodigoEmpresa == empresa.Codigo &&
                                                              planoContas.CodigoEntidade == cliente.Codigo &&
                                                              planoContas.Atributo == atributo)
                                        .Where(planoContas => (empresa.UsaContaContabilMatrizFilial == true && planoContas.CpfCnpj.Substring(0, 11) == cliente.NumeroCPFCNPJ.Substring(0, 11)) ||
                                                              (empresa.UsaContaContabilMatrizFilial == false && planoContas.CpfCnpj == cliente.NumeroCPFCNPJ))
                                        .FirstOrDefault();
        }

        public PlanoContaConfiguracao BuscarPlanoContaConfiguracao(int codigoEmpresa)
        {
            return _contexto.PlanoContaConfiguracao.Where(planoContaConfig => planoContaConfig.CodigoEmpresa == codigoEmpresa).FirstOrDefault();
        }
        public ContaContabilEntidade BuscarContaContabilEntidade(int codigoEntidade)
        {
            return _contexto.ContaContabilEntidade.Where(contaCtbEntidade => contaCtbEntidade.CodigoEntidade == codigoEntidade).FirstOrDefault();
        }

        public int ObterContaContabilBaseContaCorrente(int codigoContaCorrente)
        {
            // Returns the CodigoConta of the current account with that code, or 0 when none
            // exists.
            return _contexto.ContasCorrente.Where(contaCorrente => contaCorrente.Codigo == codigoContaCorrente).Select(contaCorrente => contaCorrente.CodigoConta).FirstOrDefault();
        }

        public int BuscarUltimoCodigoPlanoContaCadastrado(int codigoEmpresa, int? contaCtbInicial = null, int? contaCtbFinal = null)
        {
            // Each null bound leaves that side of the range open, and set bounds are inclusive.
            // For example, accounts 100, 150 and 220 with bounds 100 and 200 give 150, and no
            // match gives 0.
            return _contexto.PlanoContas.Where(planoContas => planoContas.CodigoEmpresa == codigoEmpresa &&
                                                            (contaCtbInicial == null ? true : planoContas.CodigoConta >= contaCtbInicial) &&
                                                            (contaCtbFinal == null ? true : planoContas.CodigoConta <= contaCtbFinal))
                                                            .OrderByDescending(planoContas => planoContas.CodigoConta)
                                                            .Select(planoContas => planoContas.CodigoConta).FirstOrDefault();

        }

        public IQueryable<DadosMensagemPadraoCme> BuscarDadosMensagemPadrao(int codigoCme, int codigoMensagem)
        {
            // Nothing runs here. The query executes when the caller enumerates it, so the context
            // must still be alive at that point.
            return _contexto.MensagensPadraoCme.Where(mensagemPadrao => mensagemPadrao.CodigoCme == codigoCme && mensagemPadrao.CodigoMensagem == codigoMensagem);
        }

        public HistoricoContabil BuscaHistoricoContabil(int codigoHistorico)
        {
            return _contexto.HistoricoContabil.Where(historico => historico.Codigo == codigoHistorico).FirstOrDefault();
        }
    }
}
