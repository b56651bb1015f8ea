/*
 * Resolves a unit-of-measure description to its code, creating the unit when none matches exactly.
 * The creator and updater of new rows are the user code given at construction.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Negocios.Estoque.Cadastro
{
    public class UnidadeServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly int _codigoUsuario;

        public UnidadeServico(BancoContextoBase contexto, int codigoUsuario)
        {
            _contexto = contexto;
            _codigoUsuario = codigoUsuario;
        }

        /// <summary>
        /// A null name falls back to "UN", so that unit is looked up or created instead; an empty
        /// string is not replaced.
        /// </summary>
        public int VincularUnidadeCatalogoProduto(string nomeUnidade)
        {
            if (nomeUnidade == null)
                nomeUnidade = "UN";

            var unidadeProduto = BuscarUnidadePorNome(nomeUnidade);

            if (unidadeProduto == null)
            {
                _contexto.Inserir(CriarNovaUnidadeCatalogoProduto(nomeUnidade, "Criada a partir da consulta por código de barras."));

                unidadeProduto = BuscarUnidadePorNome(nomeUnidade);
            }

            // The code returned comes from the row read back, not from the object built for
            // insertion.
            return unidadeProduto.Codigo;
        }

        public MaterialUnidade BuscarUnidadePorNome(string nomeUnidade)
        {
            return _contexto.BuscarTodosRegistros<MaterialUnidade>(x => x.Descricao == nomeUnidade).FirstOrDefault();
        }

        /// <summary>
        /// The code is the highest existing code plus one. The abbreviation is the first two
        /// characters upper-cased, e.g. "caixa" gives "CA" and "m" gives "M". UnidadeCte is always
        /// "00".
        /// </summary>
        private MaterialUnidade CriarNovaUnidadeCatalogoProduto(string novaUnidade, string observacao = "")
        {
            return new MaterialUnidade
            {
                Codigo = _contexto.BuscarTodosRegistros<MaterialUnidade>()
                        .OrderByDescending(x => x.Codigo)
                        .FirstOrDefault().Codigo + 1,
                Descricao = novaUnidade,
                Observacao = observacao,
                Abreviatura = novaUnidade.Length >= 2 ? novaUnidade.Substring(0, 2).ToUpper() : novaUnidade.ToUpper(),
                UnidadeCte = "00",
                CodigoUsuarioAtualizo = _codigoUsuario,
                CodigoUsuarioCadastrou = _codigoUsuario
            };
        }
    }
}
