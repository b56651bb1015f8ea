/*
 * Looks up material item types and material types through the shared context. It also resolves a
 * type description to its code, inserting a new type when none matches exactly. The user code from
 * the constructor marks the creator and updater of inserted rows.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;

namespace Mivorio.Empresarial.Negocios.Estoque.Cadastro
{
    public class TipoServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly int _codigoUsuario;

        public TipoServico(BancoContextoBase contexto, int codigoUsuario)
        {
            _contexto = contexto;
            _codigoUsuario = codigoUsuario;
        }

        /// <summary>
        /// The lowest CodigoTipoitem wins; the result is null when the table is empty.
        /// </summary>
        public MaterialTipoItem BuscarPrimeiroTipoItemCadastrado()
        {
            return _contexto.BuscarTodosRegistros<MaterialTipoItem>()
                                  .OrderBy(x => x.CodigoTipoitem)
                                  .FirstOrDefault();
        }

        /// <summary>
        /// Returns the stored code, re-reading by description after insertion; the fixed note is
        /// saved in the observations field.
        /// </summary>
        public int VincularTipoCatalogoProduto(string nomeTipo)
        {
            var tipoProduto = BuscarTipoPorNome(nomeTipo);

            if (tipoProduto == null)
            {
                _contexto.Inserir(CriarNovoTipoCatalogoProduto(nomeTipo, "Criada a partir da consulta por código de barras."));

                tipoProduto = BuscarTipoPorNome(nomeTipo);
            }

            return tipoProduto.Codigo;
        }

        public MaterialTipo BuscarTipoPorNome(string nomeTipo)
        {
            return _contexto.BuscarTodosRegistros<MaterialTipo>(x => x.Descricao == nomeTipo).FirstOrDefault();
        }

        /// <summary>
        /// The descricao parameter fills DescricaoObservacoes, while nome fills Descricao. The code
        /// is the current maximum plus one, so a highest of 12 yields 13.
        /// </summary>
        private MaterialTipo CriarNovoTipoCatalogoProduto(string nome, string descricao)
        {
            return new MaterialTipo
            {
                Codigo = _contexto.BuscarTodosRegistros<MaterialTipo>()
                        .OrderByDescending(x => x.Codigo)
                        .FirstOrDefault().Codigo + 1,
                Descricao = nome,
                DescricaoObservacoes = descricao,
                DataAtualizacao = System.DateTime.Now,
                DataCadastro = System.DateTime.Now,
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario

            };
        }
    }
}
