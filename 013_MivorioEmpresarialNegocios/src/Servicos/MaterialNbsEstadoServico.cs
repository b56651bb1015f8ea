/*
 * Manages the records that link an NBS material to a company, branch and state, offering lookup,
 * save and delete. Saving validates the DTO, then resolves the material through
 * MaterialNbsServico, the branch through FilialServico, and the company and state through
 * repositories. It checks that no other record already holds the same combination before writing.
 * The record stores the state as a UF, so saving converts the state code to its UF and lookup
 * converts the UF back to a code and name. Each step after a failed check sees AnyErros and does
 * nothing, so the collected errors reach the single Response at the end.
 */
using AutoMapper;
using System.Collections.Generic;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using BD = Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class MaterialNbsEstadoServico : AbstractServico, IMaterialNbsEstadoServico, IAutoInjecao
    {
        private readonly IEstadoRepositorio _estadoRepositorio;
        private readonly INovoEmpresaRepositorio _empresaRepositorio;
        private readonly IMaterialNbsEstadoRepositorio _materialNbsEstadoRepositorio;
        private readonly IMaterialNbsServico _materialNbsServico;
        private readonly IFilialServico _filialServico;

        public MaterialNbsEstadoServico(BancoContexto contexto, IMapper mapper, IEstadoRepositorio estadoRepositorio,
            INovoEmpresaRepositorio empresaRepositorio, IMaterialNbsEstadoRepositorio materialNbsEstadoRepositorio,
            IMaterialNbsServico materialNbsServico, IFilialServico filialServico)
            : base(contexto, mapper)
        {
            _estadoRepositorio = estadoRepositorio;
            _empresaRepositorio = empresaRepositorio;
            _materialNbsEstadoRepositorio = materialNbsEstadoRepositorio;
            _materialNbsServico = materialNbsServico;
            _filialServico = filialServico;
        }

        public ServicoResposta<MaterialNbsEstadoDto> Obter(long id)
        {
            var dados = ObterPorId(id);

            ValidarRegistroLocalizado(dados);

            // MapearRetorno returns null when the record was not found, so the failed response
            // carries null data.
            return Response(MapearRetorno(dados)!);
        }

        public ServicoResposta<long> Gravar(MaterialNbsEstadoDto dto)
        {
            if (!IsDtoValido<MaterialNbsEstadoDto, MaterialNbsEstadoDtoValidator>(dto))
                return Response<long>(0);

            var materialNbs = ObterMaterialNbsPorId(dto.CodigoMaterialNbs);
            var empresa = ObterEmpresaPorId(dto.CodigoEmpresa.GetValueOrDefault());
            var filial = ObterFilialPorId(dto.CodigoFilial.GetValueOrDefault());
            var estado = ObterEstadoPorId(dto.CodigoEstado.GetValueOrDefault());

            // The existing record is searched by NBS number, company, branch and UF. Any
            // unresolved part becomes null or 0, which ObterRegistro treats as nothing to find.
            var dados = ObterRegistro(materialNbs?.NumeroNbs!, empresa?.Codigo ?? 0, filial?.Codigo ?? 0,
                estado?.Uf!);

            ValidarGravarDados(materialNbs, empresa, filial, estado, dados, dto);

            // GravarDados writes only when no error was recorded, so estado! is dereferenced only
            // after ValidarGravarDados has found the state.
            var codigo = GravarDados(estado!, dto);

            return Response(codigo);
        }

        public ServicoResposta Excluir(long id)
        {
            var dados = ObterPorId(id);

            ValidarRegistroLocalizado(dados);

            ExcluirDados(dados);

            return Response();
        }

        #region Métodos privados

        private void ValidarRegistroLocalizado(BD.Tabelas.Estoque.Cadastros.MaterialNbsEstado materialNbsEstado)
        {
            if (materialNbsEstado == null)
                AdicionarErro("Não foi localizado um registro para o código informado!");
        }

        private MaterialNbsEstadoDto MapearRetorno(BD.Tabelas.Estoque.Cadastros.MaterialNbsEstado materialNbsEstado)
        {
            if (AnyErros())
                return null!;

            // The table keeps only the UF; the state code and name returned to the caller are
            // looked up from it, and CodigoEstado falls back to 0 when that UF is unknown.
            var estado = ObterEstadoPorUf(materialNbsEstado.Uf);
            var result = Mapper.Map<MaterialNbsEstadoDto>(materialNbsEstado);

            result.NomeEmpresa = ObterNomeEmpresa(materialNbsEstado.CodigoEmpresa);
            result.NomeFilial = ObterNomeFilial(materialNbsEstado.CodigoFilial);
            result.CodigoEstado = estado?.Codigo ?? 0;
            result.NomeEstado = estado?.DescricaoEstado;

            return result;
        }

        private void ValidarGravarDados(BD.Tabelas.Estoque.Cadastros.MaterialNbs materialNbs,
            BD.Tabelas.Empresa empresa, BD.Tabelas.Filial filial, BD.Tabelas.Estado estado,
            BD.Tabelas.Estoque.Cadastros.MaterialNbsEstado materialNbsEstado, MaterialNbsEstadoDto dto)
        {
            if (materialNbs == null)
                AdicionarErro(nameof(dto.CodigoMaterialNbs), "Material NBS não cadastrado!");

            if (empresa == null)
                AdicionarErro(nameof(dto.CodigoEmpresa), "Empresa não cadastrada!");

            if (filial == null)
                AdicionarErro(nameof(dto.CodigoFilial), "Filial não cadastrada!");

            if (estado == null)
                AdicionarErro(nameof(dto.CodigoEstado), "Estado não cadastrado!");

            if (IsCadastrado(materialNbsEstado!, estado!, dto))
                AdicionarErro(nameof(dto.CodigoEstado), "O estado informado já está vinculado a outro registro!");
        }

        private long GravarDados(BD.Tabelas.Estado estado, MaterialNbsEstadoDto dto)
        {
            if (AnyErros())
                return 0L;

            var model = Mapper.Map<BD.Tabelas.Estoque.Cadastros.MaterialNbsEstado>(dto);
            // The DTO carries a state code while the record stores a UF, so the UF is copied from
            // the state found during validation.
            model.Uf = estado.Uf;

            return _materialNbsEstadoRepositorio.InserirAtualizar(model);
        }

        private void ExcluirDados(BD.Tabelas.Estoque.Cadastros.MaterialNbsEstado materialNbsEstado)
        {
            // Deletion happens only when the lookup in Excluir found the record; otherwise the
            // not-found error is the whole outcome.
            if (!AnyErros())
                _materialNbsEstadoRepositorio.Deletar(materialNbsEstado);
        }

        private bool IsCadastrado(BD.Tabelas.Estoque.Cadastros.MaterialNbsEstado materialEstadoNbs,
            BD.Tabelas.Estado estado, MaterialNbsEstadoDto dto)
        {
            // A match is a conflict only when it is a different record. Saving a new link with Id
            // 0 while record 5 holds the same material, company, branch and UF adds the error.
            // Saving record 5 itself does not. A null state never conflicts, since its null UF
            // makes ObterRegistro return null.
            if (materialEstadoNbs != null && (dto.Id != materialEstadoNbs.Id))
                return (estado?.Uf == materialEstadoNbs.Uf);

            return false;
        }

        private BD.Tabelas.Estoque.Cadastros.MaterialNbsEstado ObterPorId(long id)
        {
            if (id <= 0)
                return null!;

            return _materialNbsEstadoRepositorio.ObterPorId(id);
        }

        private BD.Tabelas.Estoque.Cadastros.MaterialNbsEstado ObterRegistro(string numeroNbs, int codigoEmpresa,
            int codigoFilial, string uf)
        {
            // With any key missing, the combination cannot be looked up, so null is returned and
            // IsCadastrado finds no conflict.
            if (string.IsNullOrWhiteSpace(numeroNbs) || codigoEmpresa <= 0 || codigoFilial <= 0 ||
                string.IsNullOrWhiteSpace(uf))
                return null!;

            return _materialNbsEstadoRepositorio.Obter(numeroNbs, codigoEmpresa, codigoFilial, uf);
        }

        private BD.Tabelas.Estoque.Cadastros.MaterialNbs ObterMaterialNbsPorId(int codigoMaterialNbs)
        {
            // Only the record is kept. The errors of MaterialNbsServico's response stay there, and
            // a missing material shows up here as null.
            return _materialNbsServico.Obter(codigoMaterialNbs)?.Dados;
        }

        private BD.Tabelas.Empresa ObterEmpresaPorId(int codigoEmpresa)
        {
            return _empresaRepositorio.ObterPorId(codigoEmpresa);
        }

        private string ObterNomeEmpresa(int codigoEmpresa)
        {
            if (codigoEmpresa <= 0)
                return null!;

            return _empresaRepositorio.ObterPorId(codigoEmpresa)?.Nome;
        }

        private BD.Tabelas.Filial ObterFilialPorId(int codigoFilial)
        {
            // FilialServico turns a non-positive or unknown code into null Dados, which
            // ValidarGravarDados reports as a missing branch.
            return _filialServico.Obter(codigoFilial).Dados;
        }

        private string ObterNomeFilial(int codigoFilial)
        {
            if (codigoFilial <= 0)
                return null!;

            return _filialServico.ObterNome(codigoFilial).Dados;
        }

        private BD.Tabelas.Estado ObterEstadoPorId(int codigoEstado)
        {
            return _estadoRepositorio.ObterPorId(codigoEstado);
        }

        private BD.Tabelas.Estado ObterEstadoPorUf(string uf)
        {
            if (string.IsNullOrWhiteSpace(uf))
                return null!;

            return _estadoRepositorio.ObterPorUf(uf);
        }

        #endregion
    }
}
