/*
 * Looks up accounting records through the database context given at construction: one
 * chart-of-accounts entry by company, tax id and attribute, and a deferred query of standard
 * messages by two codes.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Contabilidade
{
    public class BuscaContabilidadeServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscaContabilidadeServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public PlanoConta BuscarPlanoConta(int codigoEmpresa, string cpfCnpj, int atributo)
        {
            // The tax id matches as a substring, not for equality, so several rows can qualify and
            // only the first is returned; null when none match.
            return _contexto.PlanoContas.Where(planoConta => planoConta.CodigoEmpresa == codigoEmpresa &&
                                                              planoConta.CpfCnpj.Contains(cpfCnpj) &&
                                                              planoConta.Atributo == atributo).FirstOrDefault();
        }

        public IQueryable<DadosMensagemPadraoCme> BuscarDadosMensagemPadrao(int codigoCme, int codigoMensagem)
        {
            // Returned unexecuted, so it runs only when the caller enumerates it, while the
            // context is still usable.
            return _contexto.MensagensPadraoCme.Where(mensagemPadrao => mensagemPadrao.CodigoCme == codigoCme &&
                                                                     mensagemPadrao.CodigoMensagem == codigoMensagem);
        }
    }
}
