/*
 * Looks up the company's business activity branch once, at construction, and reuses it for every
 * call. When that branch is OrgaoPublico, form adjustment, message text and report file names are
 * handed to the public-body service. For any other branch, forms are left as they are and strings
 * come back unchanged.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using System.Linq;
using System.Windows.Forms;

namespace Mivorio.Empresarial.Negocios.Empresas.AdequacaoRamoAtividade
{
    public sealed class AdequacaoRamoAtividadeServico : IAdequacaoRamoAtivadeServico
    {
        private readonly RamoAtividade _ramoAtividade;

        public AdequacaoRamoAtividadeServico(BancoContextoBase contexto, int codigoEmpresa)
        {
            // A non-positive code skips the database lookup, so _ramoAtividade keeps the enum's
            // default value.
            if (codigoEmpresa <= 0)
                return;

            // Takes the branch from the first company whose Codigo equals the given code.
            _ramoAtividade = contexto.BuscarTodosRegistros<Empresa>(x => x.Codigo == codigoEmpresa).FirstOrDefault().RamoAtividade;
        }

        public void Adequar(Form form)
        {
            var tela_principal = form.Name == "frm_Principal";
            // Both flags are merged into one boolean for the public-body service; for example, a
            // form named "frm_Rel_Vendas" sets relatorio, so it passes true.
            var relatorio = form.Name.Contains("_Rel_") || form.Name.Contains("Relatorio");

            if (_ramoAtividade == RamoAtividade.OrgaoPublico)
                new OrgaoPublico.AdequacaoRamoAtividadeOrgaoPublicoServico(tela_principal || relatorio).Adequar(form);
        }

        public string FormatarMensagemRamoAtividade(string mensagem)
        {
            if (_ramoAtividade == RamoAtividade.OrgaoPublico)
                return OrgaoPublico.AdequacaoRamoAtividadeOrgaoPublicoServico.FormatarTextoRamoAtividade(mensagem);

            return mensagem;
        }

        public string FormatarNomeRelatorio(string nomeArquivo)
        {
            if (_ramoAtividade == RamoAtividade.OrgaoPublico)
                return OrgaoPublico.AdequacaoRamoAtividadeOrgaoPublicoServico.FormatarNomeRelatorio(nomeArquivo);

            return nomeArquivo;
        }

        /// <summary>
        /// True exactly when the other methods would delegate rather than pass input through.
        /// </summary>
        public bool ExisteAdequacao() => _ramoAtividade == RamoAtividade.OrgaoPublico;
    }
}
