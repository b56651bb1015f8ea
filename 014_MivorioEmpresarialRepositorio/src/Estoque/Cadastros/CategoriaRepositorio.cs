/*
 * Inserts, finds, updates and deletes the API integration link of a material category for a
 * company and filial, passing every write to the context.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;

namespace Mivorio.Empresarial.Repositorio.Estoque.Cadastros
{
    public class CategoriaRepositorio
    {
        private readonly BancoContextoBase _contexto;
        
        /// <summary>
        /// Requires the concrete BancoContexto, although the field and the other services here use
        /// BancoContextoBase.
        /// </summary>
        public CategoriaRepositorio(BancoContexto contexto)
        {
            _contexto = contexto;
        }

        public void InserirCategoriaMaterialIntegracoesApi(CategoriaMaterialIntegracoesApi categoriaMaterialIntegracoesApi)
        {
            _contexto.Inserir(categoriaMaterialIntegracoesApi);
        }

        public CategoriaMaterialIntegracoesApi BuscarCategoriaMaterialIntegracoesApi(int codigoCategoria, int codigoEmpresa, int codigoFilial)
        {
            // All three codes must match, and null comes back when no link exists for that
            // category, company and filial.
            return _contexto.CategoriasMateriaisIntegracoesApi.Where(categoria =>
                categoria.CodigoCategoria == codigoCategoria &&
                categoria.CodigoEmpresa == codigoEmpresa &&
                categoria.CodigoFilial == codigoFilial)
                .FirstOrDefault();
        }

        public void AtualizarCategoriaMaterialIntegracoesApi(CategoriaMaterialIntegracoesApi categoriaMaterialIntegracoesApi)
        {
            _contexto.Atualizar(categoriaMaterialIntegracoesApi);
        }
        
        public void RemoverCategoriaMaterialIntegracoesApi(CategoriaMaterialIntegracoesApi categoriaMaterialIntegracoesApi)
        {
            _contexto.Deletar(categoriaMaterialIntegracoesApi);
        }
    }
}
