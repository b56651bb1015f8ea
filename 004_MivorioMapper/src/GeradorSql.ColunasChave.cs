using System;
using System.Collections.Generic;
using Mivorio.Mapper.Anotacoes;
using System.Linq;
using Mivorio.Mapper.Excecoes;
using System.Linq.Expressions;
using System.Reflection;
using Attribute = System.Attribute;
using System.Data.Linq.Mapping;

namespace Mivorio.Mapper
{
    public partial class GeradorSql
    {
        #region Metodos Auxiliares de Montagem de Classe

        /// <summary>
        /// Método auxiliar que retorna o nome da coluna mapeada
        /// </summary>
        /// <param name="coluna">Coluna analizada</param>
        /// <returns>Nome da Coluna mapeada</returns>
        private string RetornarNomeColuna(dynamic coluna)
        {
            return Enumerable.FirstOrDefault(coluna.GetCustomAttributes(typeof(ColumnAttribute), true))?.Name ?? coluna.Name;
        }

        /// <summary>
        /// Método auxiliar que retorna a Coluna Chave da entidade molde
        /// </summary>
        /// <param name="entidade">Entidade a ser analizada</param>
        /// <returns>Coluna Chave da entidade</returns>
        private dynamic RetornarColunaChave(dynamic entidade)
        {
            return ((List<dynamic>)RetornarCamposClasse(entidade)).FirstOrDefault(x => VerificarColunaChavePrimaria(x));
        }

        /// <summary>
        /// Método auxiliar que retorna a Coluna Chave da entidade molde
        /// </summary>
        /// <returns>Coluna Chave da entidade</returns>
        private dynamic RetornarColunaChave<T>()
        {
            return RetornarCamposClasse<T>().FirstOrDefault(x => VerificarColunaChavePrimaria(x));
        }

        /// <summary>
        /// Método auxiliar que verifica se a entidade de detalhamento possui chave estrangeira
        /// </summary>
        /// <typeparam name="Detalhamento">Tipo do objeto detalhamento</typeparam>
        /// <returns>
        /// Booleando definindo se existe chave estrangeira
        /// </returns>
        public bool VerificarExistenciaChaveEstrangeira<Detalhamento>()
        {
            return typeof(Detalhamento).GetProperties().Any(x => x.GetCustomAttributes(typeof(ChaveEstrangeira), true).Any());
        }

        /// <summary>
        /// Método auxiliar que retorna a Coluna de chave estrangeira da Entidade
        /// </summary>
        /// <typeparam name="Cabecalho">Tipo do objeto cabeçalho</typeparam>
        /// <typeparam name="Detalhamento">Tipo do objeto detalhamento</typeparam>
        /// <returns>Coluna chave estrangeira</returns>
        private ChaveEstrangeira RetornarColunaChaveEstrangeira<Cabecalho, Detalhamento>()
        {
            string nomeTabelaExtrangeira = RetornarNomeTabela<Cabecalho>();
            if (!VerificarExistenciaChaveEstrangeira<Detalhamento>())
                throw new EntidadeSemChaveEstrangeiraExcecao("Impossível gerar sql desejado, com entidade de detalhamento sem chave estrangeira");
            return (ChaveEstrangeira)typeof(Detalhamento).GetProperties().FirstOrDefault(x =>
                x.GetCustomAttributes(typeof(Attribute), true).ToList().Exists(y => y is ChaveEstrangeira && (y as ChaveEstrangeira).NomeTabela == nomeTabelaExtrangeira)).GetCustomAttributes(typeof(ChaveEstrangeira), true).FirstOrDefault();
        }

        /// <summary>
        /// Método auxiliar que monta o filtro pela chave primária da entidade
        /// </summary>
        /// <returns>Filtro para comando sql</returns>
        private string RetornarFiltro(dynamic entidade, int? codigoChavePrimaria = null)
        {
            var colunaChaveEntidadeCabecalho = ((List<dynamic>)RetornarCamposClasse(entidade)).FirstOrDefault(x => VerificarColunaChavePrimaria(x));
            if (colunaChaveEntidadeCabecalho != null)
            {
                string expressao = "{0} = {1}";
                return string.Format(expressao, RetornarNomeColuna(colunaChaveEntidadeCabecalho),
                    (codigoChavePrimaria ?? TratarValor(colunaChaveEntidadeCabecalho.GetValue(entidade))));
            }
            return string.Empty;
        }

        /// <summary>
        /// Método auxiliar que verifica se a coluna é valida através de seus atributos
        /// </summary>
        /// <param name="coluna">Coluna a ser analizada</param>
        /// <returns>True = Coluna válida; False = Coluna inválida</returns>
        private bool VerificarColunaValida(dynamic coluna)
        {
            return !VerificarColunaChavePrimaria(coluna) && !VerificarCampoLista(coluna);
        }

        #endregion

    }
}
