/*
 * Reads and updates company data through IRepositorioBase, either letting its generator build the
 * SELECT from an entity type plus a WHERE fragment, or sending hand-written SQL text. Integer
 * arguments are formatted directly into that text. The UF code lookup touches no database.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Entities.Cte.Enums;
using Mivorio.Empresarial.Entities.Empresa;
using Mivorio.Empresarial.Entities.Filial;
using Mivorio.Mapper;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Empresa
{
    public class EmpresaRepositorio
    {
        private readonly IRepositorioBase _repositorioBase;
        
        public EmpresaRepositorio(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
        }

        public Entities.Empresa.Empresa ObterEmpresa(int codigoEmpresa)
        {
            // Passes the code itself instead of a WHERE fragment, unlike the other generator
            // lookups below.
            return _repositorioBase.BuscarPorQueryGerador<Entities.Empresa.Empresa>(codigoEmpresa);
        }
        
        public List<Entities.Empresa.Empresa> ObterTodasEmpresa()
        {
            // Filters CD_EMPRESA > 0 in SQL, then drops companies whose CnpjCpf is null, so
            // entries without a document number never reach callers.
            return _repositorioBase.BuscarTodosPorQueryGerador<Entities.Empresa.Empresa>("CD_EMPRESA > 0").Where(x => x.CnpjCpf != null).ToList();
        }
        
        public List<ContaContabil> ObterContasContabeis(string sqlWhere)
        {
            // sqlWhere goes to the generator unchanged, so callers must supply a whole condition
            // in the same form as the other fragments here, such as "CD_EMPRESA > 0".
            return _repositorioBase.BuscarTodosPorQueryGerador<ContaContabil>(sqlWhere).ToList();
        }

        public string ObterCnpjEmpresa(int codigoEmpresa)
        {
            // AppendLine ends each clause with a newline so the pieces join into valid SQL; the
            // value returned is NR_CPFCNPJ_SEM_FORMATO of the entity linked to the company.
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_ENTIDADES.NR_CPFCNPJ_SEM_FORMATO");
            sql.AppendLine("FROM TBL_EMPRESAS");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS.CD_ENTIDADE");
            sql.AppendLine($"WHERE CD_EMPRESA = {codigoEmpresa}");
            
            return _repositorioBase.BuscarPorQuery<string>(sql.ToString());
        }

        public ConfiguracaoReceitaCrea ObterReceitasCreaConfiguracao(int codigoResponsavel, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracaoReceitaCrea>($"CD_RESPONSAVEL = {codigoResponsavel} AND CD_FILIAL = {codigoFilial}");
        }

        public void AtualizarContadorReceituario(int codigoResponsavel)
        {
            var sql = new StringBuilder();
            sql.AppendLine("UPDATE TBL_EMPRESAS_FILIAIS_RECEITAS_CREA");
            // The counter is incremented inside SQL, so the new value comes from the stored row
            // rather than being read and written back; every row of the responsible party is
            // bumped, whatever its filial.
            sql.AppendLine("SET NR_ULTIMA_RECEITA = NR_ULTIMA_RECEITA + 1");
            sql.AppendLine($"WHERE CD_RESPONSAVEL = {codigoResponsavel}");

            _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public string BuscarCodigoUf(string uf)
        {
            // Enum.Parse matches the name case-sensitively and the int cast turns it into the
            // enum's numeric value as text; an unknown name throws ArgumentException and null
            // throws ArgumentNullException.
            return ((int) System.Enum.Parse(typeof(CodigosEstados), uf)).ToString();
        }

        public ConfiguracoesImpostoRetido ObterConfiguracoesImpostoRetido(int codigoFornecedor, int codigoCarteira, int codigoFormaPagamento)
        {
            // The leading space keeps the appended WHERE clause apart from the generated SELECT
            // text.
            var sql = new GeradorSql().GerarSqlSelecaoControles<ConfiguracoesImpostoRetido>() + $" WHERE CD_ENTIDADE = {codigoFornecedor} AND CD_CARTEIRA = {codigoCarteira} AND CD_FORMA_PAGAMENTO = {codigoFormaPagamento}";
            
            return _repositorioBase.BuscarPorQuery<ConfiguracoesImpostoRetido>(sql);
        }

        public int BuscarCodigoTributacao(int codigoEmpresa)
        {
            var codigoTribucao = _repositorioBase.BuscarPorQueryGerador<Entities.Empresa.Empresa>($"CD_EMPRESA = {codigoEmpresa}");

            return codigoTribucao.CodigoTributacao;
        }

        public ConfiguracoesMarkup ObterConfiguracoesMarkup(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracoesMarkup>($"CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
        }
        
        public int ObterUltimaSituacaoFluxogramaSituacoes(int codigoEmpresa)
        {
            var sql = ObterSqlUltimaSituacaoFluxogramaSituacoes(codigoEmpresa);

            return _repositorioBase.BuscarPorQuery<int>(sql);
        }
        
        private string ObterSqlUltimaSituacaoFluxogramaSituacoes(int codigoEmpresa)
        {
            // TOP(1) with ORDER BY CD_ITEM DESC picks the row with the highest item number, e.g.
            // items 1, 2 and 5 give the CD_STATUS of item 5.
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("	TOP(1) CD_STATUS");
            sql.AppendLine("FROM");
            sql.AppendLine("	TBL_EMPRESAS_FLUXOGRAMA_SITUACOES");
            sql.AppendLine("WHERE");
            sql.AppendLine($"	CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine("ORDER BY");
            sql.AppendLine("	CD_ITEM DESC");
            
            return sql.ToString();
        }
    }
}
