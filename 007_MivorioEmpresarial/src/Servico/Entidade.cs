/*
 * Looks up accounting and location data for an entity (a customer or supplier) through a shared
 * repository, mainly to find the ledger account in TBL_CONTABIL_PLANO_CONTAS that belongs to it
 * within one company. ObterContaContabil drives the work: it first asks IsEntidadeEstrangeira
 * whether the entity's city is foreign. Foreign entities are matched by their international
 * registration number, raw or reformatted by ObterNumeroRegistroInternacionalFormatado. Other
 * entities are matched by CPF/CNPJ, either exactly or, when the company's matrix/branch flag is
 * set, by a prefix match. Every query is built as text with the integer codes formatted in and
 * string values passed through EscaparTextoSql.
 */
using RepositorioBase = Mivorio.Empresarial.Repositorio.RepositorioBase;
using System;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.Servico
{
    public class Entidade
    {
        /// <summary>
        /// Shared repository instance, set once in the constructor and used by every query except
        /// ObterNumeroCpfCnpj.
        /// </summary>
        IRepositorioBase _repositorio;

        public Entidade()
        {
            _repositorio = RepositorioBaseEmpresarial.ObterInstancia;
        }

        /// <summary>
        /// Doubles each single quote so a string value can sit inside a quoted SQL literal; null
        /// stays null.
        /// </summary>
        private static string EscaparTextoSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Reads the company's X_USA_CONTA_CTB_MATRIZ_FILIAL flag. When it is set,
        /// ObterContaContabil matches accounts by CPF/CNPJ prefix rather than by exact value.
        /// </summary>
        private bool IsEmpresaUtilizaContaContabilMatrizFilial(int codigoEmpresa)
        {
            string comando = @"SELECT X_USA_CONTA_CTB_MATRIZ_FILIAL FROM DBO.TBL_EMPRESAS WITH (NOLOCK) WHERE CD_EMPRESA = {0}";
            
            comando = string.Format(comando, codigoEmpresa);
            
            try 
            {
                return _repositorio.BuscarPorQuery<bool>(comando);  
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// True when the city linked to the entity in TBL_ENTIDADES has X_ESTRANGEIRA set. The
        /// answer decides which matching path ObterContaContabil takes.
        /// </summary>
        public bool IsEntidadeEstrangeira(int CodigoEntidade)
        {
            StringBuilder comando = new StringBuilder();

            comando.Append("SELECT CIDADES.X_ESTRANGEIRA "); 
            comando.Append("  FROM TBL_ENTIDADES ENTIDADES ");
            comando.Append("  JOIN TBL_ENDERECO_CIDADES CIDADES ");
            comando.Append("    ON ENTIDADES.CD_CIDADE = CIDADES.CD_CIDADE ");
            comando.Append("WHERE ENTIDADES.CD_ENTIDADE = " + CodigoEntidade);

            try
            {   
                return _repositorio.BuscarPorQuery<bool>(comando.ToString());
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Returns the account code, or null when no row matches or the type is neither Cliente nor
        /// Fornecedor on the matrix/branch path. In most branches a query narrowed to this
        /// CD_ENTIDADE runs first. If that finds nothing, the same query runs without the entity
        /// filter, so an account registered under the same document but another entity can still be
        /// used.
        /// </summary>
        public int? ObterContaContabil(int codigoEntidade, int codigoEmpresa, TipoEntidade tipo)
        {
            string comando = string.Empty;
            string whereCd_Entidade = string.Empty;
            string cpfCnpj = string.Empty;
            string numeroRegistroInternacional = string.Empty;
            int? codigoConta;

            try 
            {
                if (IsEntidadeEstrangeira(codigoEntidade))
                {
                    whereCd_Entidade = "";
                    numeroRegistroInternacional = ObterNumeroRegistroInternacional(codigoEntidade);
                    if (!string.IsNullOrEmpty(numeroRegistroInternacional))
                    {
                        // A number that already contains a dot is treated as formatted and matched
                        // as is. Otherwise both the formatted and the raw forms are accepted. For
                        // example, "12345678901" matches "123.456.789-01" or "12345678901".
                        if(numeroRegistroInternacional.Contains("."))
                        {
                            whereCd_Entidade = string.Format("NR_CPFCNPJ = '{0}'", EscaparTextoSql(numeroRegistroInternacional));
                        }
                        else
                        {
                            whereCd_Entidade = string.Format("NR_CPFCNPJ = '{0}' OR NR_CPFCNPJ = '{1}'", EscaparTextoSql(ObterNumeroRegistroInternacionalFormatado(numeroRegistroInternacional)), EscaparTextoSql(numeroRegistroInternacional));
                        }
                        
                        
                    }
                    // Reached with an empty clause when the registration number is null or empty.
                    // Failing here keeps the query from being built with an empty WHERE group.
                    if (string.IsNullOrEmpty(whereCd_Entidade))
                        throw new Exception("Não foi possível encontrar a Número de Registro Internacional da Entidade!");

                    comando = string.Format(@"SELECT CD_CONTA FROM DBO.TBL_CONTABIL_PLANO_CONTAS WITH (NOLOCK) WHERE ({0}) AND (X_ATRIBUTO = {1}) AND (CD_EMPRESA = {2})"
                                           , whereCd_Entidade
                                           , (int)tipo
                                           , codigoEmpresa);
                    codigoConta = _repositorio.BuscarPorQuery<int?>(comando + string.Format(" AND CD_ENTIDADE={0}", codigoEntidade));
                    codigoConta = codigoConta == null ? _repositorio.BuscarPorQuery<int?>(comando) : codigoConta;
                }
                else
                {
                    cpfCnpj = ObterNumeroCpfCnpj(codigoEntidade);
                    if (IsEmpresaUtilizaContaContabilMatrizFilial(codigoEmpresa))
                    {
                        // On the matrix/branch path only the first 10 characters of the CPF/CNPJ
                        // are matched with LIKE. For example, "12.345.678/0001-90" becomes LIKE
                        // '%12.345.678%', which covers every branch sharing that root; a value
                        // shorter than 10 characters is used whole.
                        switch (tipo)
                        {
                            case TipoEntidade.Cliente:
                                comando = string.Format(@"SELECT CD_CONTA FROM DBO.TBL_CONTABIL_PLANO_CONTAS WITH (NOLOCK) WHERE (NR_CPFCNPJ Like '%{0}%') AND (X_ATRIBUTO = {1}) AND (CD_EMPRESA = {2})", EscaparTextoSql(cpfCnpj.Substring(0, Math.Min(cpfCnpj.Length, 10))), (int)tipo, codigoEmpresa);
                                codigoConta = _repositorio.BuscarPorQuery<int?>(comando + string.Format(" AND CD_ENTIDADE={0}", codigoEntidade));
                                codigoConta = codigoConta == null ? _repositorio.BuscarPorQuery<int?>(comando) : codigoConta;
                                break;

                            case TipoEntidade.Fornecedor:
                                    // Suppliers take the first matching row and get no
                                    // entity-specific attempt, so any branch account for the root
                                    // can be returned.
                                    comando = string.Format(@"SELECT TOP 1 CD_CONTA FROM DBO.TBL_CONTABIL_PLANO_CONTAS WITH (NOLOCK) WHERE (NR_CPFCNPJ Like '%{0}%') AND (X_ATRIBUTO = {1}) AND (CD_EMPRESA = {2})", EscaparTextoSql(cpfCnpj.Substring(0, Math.Min(cpfCnpj.Length, 10))), (int)tipo, codigoEmpresa);
                                    codigoConta = _repositorio.BuscarPorQuery<int?>(comando);
                                break;

                            default:
                                codigoConta = null;
                                break;   
                             }
                    }
                    else
                    {
                        // Without the matrix/branch flag, the CPF/CNPJ must match exactly.
                        comando = string.Format(@"SELECT CD_CONTA FROM DBO.TBL_CONTABIL_PLANO_CONTAS WITH (NOLOCK) WHERE (NR_CPFCNPJ = '{0}') AND (X_ATRIBUTO = {1}) AND (CD_EMPRESA = {2})", EscaparTextoSql(cpfCnpj), (int)tipo, codigoEmpresa);
                        codigoConta = _repositorio.BuscarPorQuery<int?>(comando + string.Format(" AND CD_ENTIDADE={0}", codigoEntidade));
                        codigoConta = codigoConta == null ? _repositorio.BuscarPorQuery<int?>(comando) : codigoConta;
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new Exception("O número do Registro Internacional da entidade deve ter pelo menos 13 caracteres para que o sistema possa importar o arquivo XML.");
            }
            catch
            {
                throw;

            }
            return codigoConta;
        }
        
        public string ObterNumeroCpfCnpj(int codigoEntidade)
        {
            // Uses its own new RepositorioBase rather than the shared _repositorio.
            RepositorioBase repositorio = new RepositorioBase();
            StringBuilder comando = new StringBuilder();

            comando.Append("SELECT NR_CPFCNPJ ");
            comando.Append("  FROM TBL_ENTIDADES ");
            comando.Append("WHERE CD_ENTIDADE = " + codigoEntidade);

            try
            {
                return repositorio.BuscarPorQuery<string>(comando.ToString());
            }
            catch
            {
                throw;
            }
        }

        public string ObterNumeroRegistroInternacional(int codigoEntidade)
        {
            StringBuilder comando = new StringBuilder();
            
            comando.Append("SELECT NR_REGISTRO_INTERNACIONAL ");
            comando.Append("  FROM TBL_ENTIDADES ");
            comando.Append("WHERE CD_ENTIDADE = " + codigoEntidade);

            try
            {
                return _repositorio.BuscarPorQuery<string>(comando.ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Formats a purely numeric number as a CPF (11 digits, "123.456.789-01") or otherwise with
        /// the CNPJ pattern ("12345678000190" becomes "12.345.678/0001-90"). Input that does not
        /// parse as Int64, including digit strings too long for it, is returned unchanged.
        /// </summary>
        public string ObterNumeroRegistroInternacionalFormatado(string numeroRegistroInternacional)
        {
            Int64 _input;
            if (Int64.TryParse(numeroRegistroInternacional, out _input))
            {
                if (numeroRegistroInternacional.Length == 11)
                {
                    return string.Format(@"{0}.{1}.{2}-{3}",
                                            numeroRegistroInternacional.Substring(0, 3),
                                            numeroRegistroInternacional.Substring(3, 3),
                                            numeroRegistroInternacional.Substring(6, 3),
                                            numeroRegistroInternacional.Substring(9, 2));
                }
                else
                {
                    return string.Format(@"{0}.{1}.{2}/{3}-{4}",
                                            numeroRegistroInternacional.Substring(0, 2),
                                            numeroRegistroInternacional.Substring(2, 3),
                                            numeroRegistroInternacional.Substring(5, 3),
                                            numeroRegistroInternacional.Substring(8, 4),
                                            numeroRegistroInternacional.Substring(12, 2));
                }
            }

            return numeroRegistroInternacional;
            
        }

        /// <summary>
        /// Returns the CD_RAIS code of the city linked to the entity, found through the same
        /// entity-to-city join as IsEntidadeEstrangeira.
        /// </summary>
        public string ObterCodigoRaisMunicipioEntidade(int codigoEntidade)
        {
            try
            {                
                StringBuilder comando = new StringBuilder();
                comando.AppendLine("SELECT CD_RAIS  ");
                comando.AppendLine("	FROM  ");
                comando.AppendLine("	TBL_ENDERECO_CIDADES INNER JOIN  ");
                comando.AppendLine("	TBL_ENTIDADES ON ");
                comando.AppendLine("TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE ");
                comando.AppendLine(string.Format(" WHERE TBL_ENTIDADES.CD_ENTIDADE = {0} ", codigoEntidade));

                return _repositorio.BuscarPorQuery<string>(comando.ToString());
                
            }
            catch (Exception)
            {
                
                throw;
            }
        }

    }
}
