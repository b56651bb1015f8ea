/*
 * Reads, inserts, updates and deletes subscriber data rows through the BancoContextoBase given to
 * the constructor. Reads filter by entity code, and writes hand the whole object to the context's
 * Inserir, Atualizar or Deletar.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Cadastros
{
    public class DadosAssinanteRepositorio
    {
        private readonly BancoContextoBase _contexto;

        public DadosAssinanteRepositorio(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public EntidadeDadosAssinante ObterDadosAssinante(int codigoEntidade)
        {
            // Returns the first row whose CodigoEntidade matches, or the default value when none
            // does. The Select only passes each row through unchanged.
            return _contexto.EntidadeDadosAssinantes.Where(x => x.CodigoEntidade == codigoEntidade).Select(dadosAssinante => dadosAssinante).FirstOrDefault();
        }

        public void InserirDadosAssinante(EntidadeDadosAssinante dados)
        {
            _contexto.Inserir(dados);
        }

        public void AtualizarDadosAssinante(EntidadeDadosAssinante dados)
        {
            _contexto.Atualizar(dados);
        }

        public void ExcluirDadosAssinante(EntidadeDadosAssinante dados)
        {
            _contexto.Deletar(dados);
        }

    }
}
