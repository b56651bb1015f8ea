/*
 * Resolves a material classification description to its numeric code, inserting a new
 * classification when no row has that exact description. All methods share the injected database
 * context. The user code given at construction is stamped as both creator and last updater of any
 * row this class creates.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;

namespace Mivorio.Empresarial.Negocios.Estoque.Cadastro
{
    public class ClassificacaoServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly int _codigoUsuario;

        public ClassificacaoServico(BancoContextoBase contexto, int codigoUsuario)
        {
            _contexto = contexto;
            _codigoUsuario = codigoUsuario;
        }

        /// <summary>
        /// After inserting, the row is read back by description, so the returned code is the stored
        /// one. When several rows share a description, the first one the query yields is used.
        /// </summary>
        public int VincularClassificacaoCatalogoProduto(string nomeClassificao)
        {
            var classificaoProduto = BuscarClassificacaoPorNome(nomeClassificao);

            if (classificaoProduto == null)
            {
                _contexto.Inserir(CriarNovaClassificacaoCatalogoProduto(nomeClassificao, "Criada a partir da consulta por código de barras."));

                classificaoProduto = BuscarClassificacaoPorNome(nomeClassificao);
            }

            return classificaoProduto.CodigoClassificacao;
        }

        public MaterialClassificacao BuscarClassificacaoPorNome(string nomeClassificao)
        {
            return _contexto.BuscarTodosRegistros<MaterialClassificacao>(x => x.DescricaoClassificacao == nomeClassificao).FirstOrDefault();
        }

        /// <summary>
        /// The new code is the highest existing code plus one, e.g. a highest of 41 gives 42. Both
        /// dates take the current local time.
        /// </summary>
        private MaterialClassificacao CriarNovaClassificacaoCatalogoProduto(string nome, string observacao = "")
        {
            return new MaterialClassificacao
            {
                CodigoClassificacao = _contexto.BuscarTodosRegistros<MaterialClassificacao>()
                        .OrderByDescending(x => x.CodigoClassificacao)
                        .FirstOrDefault().CodigoClassificacao + 1,
                DescricaoClassificacao = nome,
                DescricaoObs = observacao,
                DataAtualizacao = System.DateTime.Now,
                DataCadastro = System.DateTime.Now,
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario
            };
        }
    }
}
