/*
 * Looks up, inserts and numbers material brands through the shared BancoContextoBase, matching
 * brands by Descricao.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Estoque.Cadastros
{
    public class BuscaMarcaServico
    {
        readonly BancoContextoBase _contexto;

        public BuscaMarcaServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public MaterialMarca BuscarMarcaPorNomeMarca(string nomeMarca)
        {
            // Exact match on Descricao; null when none matches, and no ordering decides which of
            // several is returned.
            return _contexto.MaterialMarcas.Where(marca => marca.Descricao == nomeMarca).FirstOrDefault();
        }

        public void CriarMarca(MaterialMarca novaMarca)
        {
            _contexto.Inserir(novaMarca);
        }

        public int BuscarUltimoCodigoRegistro()
        {
            // Highest Codigo, or 0 when the table is empty.
            return _contexto.MaterialMarcas.OrderByDescending(marca => marca.Codigo).Select(marca => marca.Codigo).FirstOrDefault();
        }
    }
}
