using System;

using System.Linq;
using System.Text;
using Mivorio.Mapper;
using Mivorio.Mapper.Emitter.Interface;
using Mivorio.Mapper.Interface;
using System.Data.Linq.Mapping;
using Mivorio.Mapper.Emitter.Enum;
using Mivorio.Mapper.Enumeradores;

namespace Mivorio.Mapper
{
    public partial class GeradorSQL
    {
        #region Operações Principais

        private string TratarValor(object valor)
        {
            if (valor is int || valor is long)
                return string.Format("{0}", valor);
            
            if (valor is string)
                return string.Format("'{0}'", valor.ToString().Replace("'", ""));

            if (valor is decimal)
                return string.Format("{0}", valor.ToString().Replace(",", "."));

            if (valor is DateTime)
            {
                if (this._tipoBanco != default(TipoBanco))
                    return string.Format("'{0}'", ((DateTime)valor).ToString("yyyy-MM-dd"));

                return string.Format("'{0}'", ((DateTime)valor).ToString("s"));
            }

            if (valor is Boolean)
                return string.Format("{0}", (((bool)valor) ? 1 : 0));

            if (valor is byte[])
                return string.Format("CAST(0x{0} AS VARBINARY(MAX))", BitConverter.ToString((byte[])valor).Replace("-", ""));
            

            if (valor is int? || valor is decimal? || valor is DateTime? || valor is bool?)
                return valor == null || !((dynamic)valor).HasValue ? "null" : TratarValor(((dynamic)valor).Value);
            
            if (valor == null)
                return "null";

            throw new NotImplementedException("Tipo de valor não suportado");
        }

        #endregion

        #region Geração SQL

        /// <summary>
        /// Gera apenas os campos da tabela a ser selecionada no formato SQL
        /// </summary>
        /// <typeparam name="T">Tabela com os campos a serem selecionados</typeparam>
        /// <returns>Retorna os campos no formato [Campo1], [Campo2], [Campo3]...[CampoN]</returns>
        public string GerarCamposControles<T>()
        {
            StringBuilder sql = new StringBuilder();

            sql.Append(this.ProcessarCamposSelecao<T>());

            return sql.ToString();
        }

        ///<summary>Retorna o script sql para alterar os dados da tabela conforme altenação no objeto passado</summary>
        /// <param name="entidade">Entidade que será utilizada para alteração da tabela no banco de dados.</param>
        /// <returns>Retorna o script de alteração com os valores preenchidos</returns>
        public string GerarSqlAlteracaoControles(dynamic entidade)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(string.Format("UPDATE {0} SET", this.RetornarNomeTabela(entidade)));
            sql.AppendLine(string.Format("{0}", this.ProcessarAlteracao(entidade)));

            return sql.ToString();
        }

        /// <summary>Retorna o script sql para alterar os dados da tabela conforme alteração no objeto passado</summary>
        /// <param name="entidade">Entidade que será utilizada para alteração da tabela no banco de dados.</param>
        /// <param name="filtro">Filtro para a localização do registro a ser alterado</param>
        /// <returns>Retorna o script de alteração com os valores preenchidos</returns>
        public string GerarSqlAlteracaoControles(dynamic entidade, string filtro)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(string.Format("UPDATE {0} SET", this.RetornarNomeTabela(entidade)));
            sql.AppendLine(string.Format("{0}", this.ProcessarAlteracao(entidade)));
            sql.AppendLine(string.Format("where {0}", (filtro.Trim() == "" ? this.RetornarFiltro(entidade) : filtro)));

            return sql.ToString();
        }

        /// <summary>Retorna o script sql para excluir o registro no banco de dados.</summary>
        /// <param name="entidade">Entidade desejada para exclusão</param>
        /// <returns>SQL para exclusão do registro no banco de dados</returns>
        public string GerarSqlExclusao<T>(T entidade, string filtro = "")
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(@"DELETE FROM " + this.RetornarNomeTabela(entidade));
            sql.AppendLine(@"WHERE " + (filtro.Trim() == "" ? this.RetornarFiltro(entidade) ?? "" : filtro ?? ""));

            return sql.ToString();
        }

        /// <summary>Retorna o script sql para inserir os registros no banco de dados.</summary>
        /// <param name="entidade">Entidade que será utilizada para inserção no banco de dados.</param>
        /// <param name="nomeTabela">Nome da tabela que será gerado o script para inserção.</param>
        /// <returns>Script SQL de inserção.</returns>

        public string GerarSqlInsercaoControles(dynamic entidade, string nomeTabela)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append(string.Format(@"INSERT INTO {0}({1})", nomeTabela, this.ProcessarCamposInsercao(entidade)));
            sql.Append(string.Format(@"                  VALUES({0})", this.ProcessarValores(entidade)));

            return sql.ToString();
        }

        #endregion
    }
}
