using Microsoft.CSharp.RuntimeBinder;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;
using Mivorio.Mapper.Base;
using Mivorio.Mapper.Command;
using Mivorio.Mapper.Enumeradores;
using Mivorio.Mapper.Incluir;
using Mivorio.Mapper.Selecionar;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Mivorio.Mapper
{
    /// <summary>
    /// Gerador de SQL, monta o SQL de acordo com as anotações definidas na classe informada, seja adicionando, atualizando, excluindo ou buscando informações.
    /// </summary>
    public partial class GeradorSQL
    {
        private readonly TipoBanco _tipoBanco;

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public GeradorSQL()
        {
            // Without an explicit type, SQL Server is assumed.
            this._tipoBanco = TipoBanco.SqlServer;
        }

        /// <summary>
        /// Construtor para que possa informar o tipo de banco que será utilizado.
        /// </summary>
        /// <param name="tipoBanco">Informar o tipo de banco</param>
        public GeradorSQL(TipoBanco tipoBanco)
        {
            this._tipoBanco = tipoBanco;
        }

        /// <summary>
        /// Busca os campos definidos na classe específicada
        /// </summary>
        /// <typeparam name="T">Tipo da classe</typeparam>
        /// <returns>Campos a serem usados no SQL</returns>
        private string ProcessarCamposSelecao<T>()
        {
            // Dynamic lets FieldInfo and PropertyInfo share one list, so member calls on them bind
            // at runtime.
            var campos = new List<dynamic>();

            // Fields come before properties. Members without a Campo attribute are kept, since a
            // missing attribute counts as Ignorar = false. Inherited attributes are checked too.
            campos.AddRange(typeof(T).GetFields().Where(x => !((x.GetCustomAttributes(typeof(Campo), true).FirstOrDefault() as Campo)?.Ignorar ?? false)));
            campos.AddRange(typeof(T).GetProperties().Where(x => !((x.GetCustomAttributes(typeof(Campo), true).FirstOrDefault() as Campo)?.Ignorar ?? false)));

            //campos restantes filtrados por especificação
            return string.Join(", ", campos.Where(x => !VerificarCampoLista(x))
                .Select(x => this.TableName<T>() + "." + RetornarNomeColuna(x) + " AS " + x.Name));
        }

        /// <summary>
        /// Busca os campos definidos na classe específicada
        /// </summary>
        /// <param name="entidade">Entidade</param>
        /// <returns>Campos a serem usados no SQL</returns>
        private string ProcessarCamposInsercao(dynamic entidade)
        {
            var campos = (List<dynamic>)RetornarCamposClasse(entidade);

            // Column order follows RetornarCamposClasse, which ProcessarValores relies on as well.
            return string.Join(", ", campos.Where(x => VerificarColunaValida(x))
                .Select(x => RetornarNomeColuna(x)));
        }

        /// <summary>
        /// Busca os valores dos respectivos campos para que seja inserido ou atualizado nas tabelas.
        /// </summary>
        /// <param name="entidade">Classe populada com as informações para que insira ou atualize no banco.</param>
        /// <returns></returns>
        private string ProcessarValores(dynamic entidade)
        {
            var campos = (List<dynamic>)RetornarCamposClasse(entidade);

            // Must filter and order exactly like ProcessarCamposInsercao, because values are
            // matched to columns by position; a member kept in one list and dropped from the other
            // shifts every later value. A non-null result from TratarValorEspeciais wins, and only
            // on null is the raw value passed to TratarValor.
            return string.Join(", ", campos.Where(x => VerificarColunaValida(x))
                .Select(x => TratarValorEspeciais(x, entidade) ?? TratarValor(x.GetValue(entidade))));
        }
    }
}
