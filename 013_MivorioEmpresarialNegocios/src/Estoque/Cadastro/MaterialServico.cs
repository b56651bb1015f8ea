/*
 * Resolves a brand name to its code, creating the brand when the lookup finds none. Lookup,
 * insertion and the last used code all go through a BuscaMarcaServico built over the context
 * passed to the constructor.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;

namespace Mivorio.Empresarial.Negocios.Estoque.Cadastro
{
    public class MaterialServico
    {
        private readonly BuscaMarcaServico _buscaMarcaServico;

        public MaterialServico(BancoContextoBase contexto)
        {
            _buscaMarcaServico = new BuscaMarcaServico(contexto);
        }

        /// <summary>
        /// The brand is looked up again after creation, so the returned code comes from the stored
        /// row rather than from the object built here.
        /// </summary>
        public int? VincularMarcaCatalogoProduto(string nomeMarca)
        {
            var marcaProduto = BuscarMarcaPorNome(nomeMarca);

            if (marcaProduto == null)
            {
                CriarMarca(CriarNovaMarcaCatalogoProduto(nomeMarca, "Criada a partir da consulta por código de barras."));

                marcaProduto = BuscarMarcaPorNome(nomeMarca);
            }

            return marcaProduto.Codigo;
        }

        public MaterialMarca BuscarMarcaPorNome(string nomeMarca)
        {
            return _buscaMarcaServico.BuscarMarcaPorNomeMarca(nomeMarca);
        }

        public void CriarMarca(MaterialMarca novaMarca)
        {
            _buscaMarcaServico.CriarMarca(novaMarca);
        }

        /// <summary>
        /// The code is the last code reported by the helper plus one. New brands start active, and
        /// no user code is recorded because this class holds none.
        /// </summary>
        private MaterialMarca CriarNovaMarcaCatalogoProduto(string nomeMarca, string observacao = "")
        {
            return new MaterialMarca
            {
                Codigo = _buscaMarcaServico.BuscarUltimoCodigoRegistro() + 1,
                Descricao = nomeMarca,
                Observacao = observacao,
                DataCadastro = System.DateTime.Now,
                DataAtualizacao = System.DateTime.Now,
                BoolAtivo = true
            };
        }
    }
}
